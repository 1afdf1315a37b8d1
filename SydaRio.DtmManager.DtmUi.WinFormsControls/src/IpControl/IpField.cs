/*
 * Edits one byte of an IP address as up to three digits, clamping the value to 255 and filtering
 * keystrokes. Keys and a third typed digit do not move focus themselves: they raise
 * FocusTransferred carrying FieldIndex, a direction and a selection mode, and TakeFocus is the
 * receiving side that places the caret or selects all. The flag that stops a separator from
 * skipping a second field is static, so it is shared by every IpField. That sharing lets the field
 * receiving focus see that the previous field has just moved on.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl
{
    /// <summary>
    /// TextBox for editing an IP address byte field.
    /// </summary>
    public class IpField : TextBox
    {
        public IpField()
        {
            // −1 until whoever owns the field assigns its position; it is passed on unchanged in
            // every FocusTransferred event.
            FieldIndex = -1;
            this.BorderStyle = BorderStyle.None;
            this.TabStop = false;
            base.TextAlign = HorizontalAlignment.Center;
        }

        // Set when a third digit moved the focus on; the separator typed next arrives at the new
        // field and must not move again. Any key clears it.
        private static bool _movedOnThirdDigit;

        public event EventHandler<FocusTransferredEventArgs> FocusTransferred;

        public int FieldIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Width of "333" in the current Font, measured with a new Graphics on every read.
        /// </summary>
        public override System.Drawing.Size MinimumSize
        {
            get
            {
                using (var graphics = CreateGraphics())
                {
                    return Utility.MeasureString(graphics, "333", this.Font, false);
                }
            }
        }

        public byte Value
        {
            get
            {
                byte result;
                // Empty or non-numeric text reads as 0, for example "" gives 0 and "42" gives 42.
                if (!byte.TryParse(this.Text, out result))
                {
                    result = 0;
                }
                return result;
            }
            set
            {
                this.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Limits the field to three characters and sizes it from the Font it has when this is
        /// called.
        /// </summary>
        public void Initialize()
        {
            this.AutoSize = false;
            this.MaxLength = 3;
            this.Size = MinimumSize;
        }

        public void TakeFocus(FocusTransferredDirection direction, TextSelection textSelection)
        {
            this.Focus();

            if (textSelection == TextSelection.All)
            {
                this.SelectionStart = 0;
                this.SelectionLength = this.TextLength;
            }
            else
            {
                this.SelectionLength = 0;
                switch (direction)
                {
                    // Without select-all, the caret is placed at the start when entering forward
                    // or by Home, and at the end when entering backward or by End.
                    case FocusTransferredDirection.Forward:
                    case FocusTransferredDirection.Home:
                        this.SelectionStart = 0;
                        break;
                    case FocusTransferredDirection.Backward:
                    case FocusTransferredDirection.End:
                        this.SelectionStart = this.TextLength;
                        break;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:KeyDown"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The flag is read and then cleared before anything else, so it only affects the very
            // next key, whatever that key is.
            bool followsThirdDigitMove = _movedOnThirdDigit;
            _movedOnThirdDigit = false;

            switch (e.KeyCode)
            {
                case Keys.Home:
                    // There is no return here, so Home and End go on through the checks below and,
                    // as keys not in the allowed list, are suppressed.
                    this.OnFocusTransferred(FocusTransferredDirection.Home, TextSelection.None);
                    break;

                case Keys.End:
                    this.OnFocusTransferred(FocusTransferredDirection.End, TextSelection.None);
                    break;

                case Keys.Back:
                    bool caretAtStart = this.SelectionLength == 0 && this.SelectionStart == 0;
                    if (!this.ReadOnly)
                    {
                        // Backspace with the caret at the start and no selection moves backward;
                        // the key itself stays allowed.
                        if (caretAtStart)
                        {
                            this.OnFocusTransferred(FocusTransferredDirection.Backward, TextSelection.None);
                        }
                    }
                    break;
            }

            if (ShallCursorGoToNextField(e))
            {
                this.OnFocusTransferred(FocusTransferredDirection.Forward, e.Control ? TextSelection.All : TextSelection.None);
                return;
            }

            // Period, numeric decimal and space jump to the next field, unless the third digit has
            // just done so, and are swallowed so they never enter the text.
            if (IsSpecialKeyForNextField(e))
            {
                if (!followsThirdDigitMove)
                {
                    this.OnFocusTransferred(FocusTransferredDirection.Forward, TextSelection.All);
                }
                e.SuppressKeyPress = true;
                return;
            }

            if (ShallCursorGoToPreviousField(e))
            {
                this.OnFocusTransferred(FocusTransferredDirection.Backward, e.Control ? TextSelection.All : TextSelection.None);
                return;
            }

            // Any key not matched above and not a digit, Ctrl+C/V/X, Backspace, Delete, Enter or
            // an arrow key is suppressed, for example letters.
            if (!IsAllowedKey(e))
            {
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged( e );
            // The field has no border, so it follows its parent's colours to blend into the
            // container.
            this.BackColor = base.Parent.BackColor;
        }

        protected override void OnParentForeColorChanged(EventArgs e)
        {
            base.OnParentForeColorChanged( e );
            this.ForeColor = base.Parent.ForeColor;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.TextChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            int value;
            // Clamps, for example typing "300" replaces the text with "255". Moving the caret to 0
            // keeps the auto-advance check below from firing in this call.
            if (this.Text.Length > 0 && int.TryParse(this.Text, out value) && value > 255)
            {
                this.Text = "255";
                this.SelectionStart = 0;
            }
            // Auto-advance happens only when the user has typed the last allowed digit with the
            // caret at the end, not when text is set on an unfocused field.
            if ((this.TextLength == this.MaxLength) && this.Focused && (this.SelectionStart == this.TextLength))
            {
                this.OnFocusTransferred(FocusTransferredDirection.Forward, TextSelection.All);
                // Set after raising the event, so the separator that the user types next is
                // swallowed by the newly focused field.
                _movedOnThirdDigit = true;
            }
        }

        private static bool IsAllowedKey(KeyEventArgs e)
        {
            bool isDigit = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
            bool isClipboardKey = e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.V || e.KeyCode == Keys.X);
            bool isEditKey = e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete;
            bool isEnterKey = e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return;
            bool isNavigationKey = (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Up);
            
            return isDigit || isClipboardKey || isEditKey || isEnterKey || isNavigationKey;
        }

        private static bool IsSpecialKeyForNextField(KeyEventArgs e)
        {
            return e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal || e.KeyCode == Keys.Space;
        }

        private void OnFocusTransferred(FocusTransferredDirection direction, TextSelection selection)
        {
            // Copied to a local first, so an unsubscribe between the null check and the call
            // cannot make it null.
            var handler = this.FocusTransferred;
            if (handler != null)
            {
                handler(this, new FocusTransferredEventArgs(this.FieldIndex, direction, selection));
            }
        }

        private bool ShallCursorGoToNextField(KeyEventArgs e)
        {
            bool keyFound = e.KeyCode == Keys.Right || e.KeyCode == Keys.Down;
            // True only with no selection and the caret after the last character.
            bool lastCursorPosition = this.SelectionLength == 0 && this.SelectionStart == this.TextLength;

            // Important: Keep the following order of the operands of the OR operator. See [MSDN] (Short-circuit evaluation).
            return keyFound && (lastCursorPosition || e.Control);
        }

        private bool ShallCursorGoToPreviousField(KeyEventArgs e)
        {
            bool keyFound = e.KeyCode == Keys.Left || e.KeyCode == Keys.Up;
            // True only with no selection and the caret before the first character.
            bool firstCursorPosition = this.SelectionLength == 0 && this.SelectionStart == 0;

            // Important: Keep the following order of the operands of the OR operator. See [MSDN] (Short-circuit evaluation).
            return keyFound && (firstCursorPosition || e.Control);
        }
    }
}
