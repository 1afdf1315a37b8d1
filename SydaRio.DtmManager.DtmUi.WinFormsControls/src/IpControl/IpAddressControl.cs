/*
 * Builds an IPv4 address editor from four IpField controls laid out left to right, with a dot
 * label between each pair. Every field's text change is raised again as the control's own
 * TextChanged. A field that asks to hand on the focus names itself and a direction, and the
 * control picks the neighbour, the first field or the last field to take it. Text joins the four
 * field values with dots, and assigning Text splits the string back over the fields. Utility
 * measures a string with either GDI+ or GDI.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl
{
    /// <summary>
    /// Direction in which an IpField hands the focus on.
    /// </summary>
    public enum FocusTransferredDirection
    {
        Forward,
        Backward,
        Home,
        End
    }

    /// <summary>
    /// Whether the field receiving the focus selects its whole text.
    /// </summary>
    public enum TextSelection
    {
        All,
        None
    }

    /// <summary>
    /// FieldIndex is the field that raised the request, not the one that should get the focus;
    /// HandleFocusTransferred works out the target from Direction.
    /// </summary>
    public class FocusTransferredEventArgs : EventArgs
    {
        public FocusTransferredEventArgs(int fieldIndex, FocusTransferredDirection direction, TextSelection selection)
        {
            this.FieldIndex = fieldIndex;
            this.Direction = direction;
            this.Selection = selection;
        }

        public int FieldIndex { get; private set; }

        public FocusTransferredDirection Direction { get; private set; }

        public TextSelection Selection { get; private set; }
    }

    public static class Utility
    {
        /// <summary>
        /// Size of the text in the font, rounded up; GDI+ measuring when useGdiPlus is set, else GDI without padding.
        /// </summary>
        public static Size MeasureString(Graphics graphics, string text, Font font, bool useGdiPlus)
        {
            // Graphics.MeasureString returns a SizeF, and Size.Ceiling rounds each side up, so
            // 12.2 x 15.6 becomes 13 x 16.
            if (useGdiPlus)
            {
                return Size.Ceiling(graphics.MeasureString(text, font));
            }
            // NoPadding drops the extra side space TextRenderer otherwise adds, so the width
            // covers only the drawn text.
            return TextRenderer.MeasureText(graphics, text, font, Size.Empty, TextFormatFlags.NoPadding);
        }
    }

    /// <summary>
    /// IPv4 address editor made of four IpFields separated by dots; focus moves between the fields as they ask.
    /// </summary>
    public class IpAddressControl : UserControl
    {
        /// <summary>
        /// Always four fields, and each array index equals that field's FieldIndex, which
        /// HandleFocusTransferred relies on when it turns a direction into an index.
        /// </summary>
        private readonly IpField[] _fields = new IpField[4];

        public IpAddressControl()
        {
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.Fixed3D;
            // Layout trace with 30-pixel fields and a 10-pixel dot: field 0 spans 2–32, the next
            // dot starts at 34 and ends at 44, and field 1 starts at 44 with no gap after the dot.
            int left = 2;
            for (int i = 0; i < _fields.Length; i++)
            {
                if (i > 0)
                {
                    var dot = new Label { Text = ".", AutoSize = true, Left = left, Top = 2 };
                    this.Controls.Add(dot);
                    left = dot.Right;
                }

                var field = new IpField { FieldIndex = i, Left = left, Top = 2 };
                this.Controls.Add(field);
                field.Initialize();
                field.FocusTransferred += this.HandleFocusTransferred;
                // Each field raises the control's TextChanged on its own, so assigning Text can
                // raise it up to four times.
                field.TextChanged += (sender, e) => this.OnTextChanged(EventArgs.Empty);
                _fields[i] = field;
                left = field.Right + 2;
            }
            // left already holds the last field's right edge plus 2, so the width adds 6 pixels
            // after the last field; the height leaves 8 pixels around the first field's height.
            this.Size = new Size(left + 4, _fields[0].Height + 8);
        }

        /// <summary>
        /// The address as "a.b.c.d".
        /// </summary>
        public override string Text
        {
            // The invariant culture keeps each value in plain digits whatever the current culture
            // is.
            get { return string.Join(".", _fields.Select(f => f.Value.ToString(System.Globalization.CultureInfo.InvariantCulture))); }
            set
            {
                // null counts as empty. A part that does not parse as a byte (0–255) clears its
                // field, parts past the fourth are ignored, and missing parts clear the remaining
                // fields. For example "10.0.300" gives "10", "0", "" and "".
                var parts = (value ?? string.Empty).Split('.');
                for (int i = 0; i < _fields.Length; i++)
                {
                    byte octet;
                    // byte.TryParse accepts surrounding white space, so the text is trimmed before
                    // it is stored in the field.
                    _fields[i].Text = i < parts.Length && byte.TryParse(parts[i], out octet) ? parts[i].Trim() : string.Empty;
                }
            }
        }

        /// <summary>
        /// Forward from field 3 gives index 4, and Backward from field 0 gives -1; the range check
        /// drops both, so the focus stays where it is. The default branch handles End.
        /// </summary>
        private void HandleFocusTransferred(object sender, FocusTransferredEventArgs e)
        {
            int index;
            switch (e.Direction)
            {
                case FocusTransferredDirection.Forward:
                    index = e.FieldIndex + 1;
                    break;
                case FocusTransferredDirection.Backward:
                    index = e.FieldIndex - 1;
                    break;
                case FocusTransferredDirection.Home:
                    index = 0;
                    break;
                default:
                    index = _fields.Length - 1;
                    break;
            }
            if (index >= 0 && index < _fields.Length)
            {
                _fields[index].TakeFocus(e.Direction, e.Selection);
            }
        }
    }
}
