/*
 * Validates IPv4 text in a DataGridView cell. ParseFormattedValue turns the entry and both limits
 * into 32-bit numbers with TryParse and compares them, while the editing control limits typing to
 * digits and dots. The cell's value stays the trimmed text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls.IPAddressCell
{
    /// <summary>
    /// Text cell holding a dotted IPv4 address; an entry that is no address or lies outside
    /// MinIPValue..MaxIPValue is refused (FormatException, reported through DataError).
    /// </summary>
    public class IPAddressCell : DataGridViewTextBoxCell
    {
        public IPAddressCell()
        {
            MinIPValue = "0.0.0.0";
            MaxIPValue = "255.255.255.255";
            // Fifteen characters fit the longest dotted address, 255.255.255.255.
            MaxInputLength = 15;
        }

        public string MinIPValue { get; set; }

        public string MaxIPValue { get; set; }

        public override Type EditType { get { return typeof(IPAddressEditingControl); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (EditingCell.CallTextBoxBase)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            else
                EditingCell.Initialize<IPAddressEditingControl>(this, initialFormattedValue, dataGridViewCellStyle);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // A null value becomes empty text and fails the check below.
            string text = Convert.ToString(formattedValue, CultureInfo.InvariantCulture).Trim();
            uint address, min, max;
            // Limits that are no address do not bound the range.
            if (!TryParse(MinIPValue, out min))
                min = uint.MinValue;
            if (!TryParse(MaxIPValue, out max))
                max = uint.MaxValue;
            if (!TryParse(text, out address) || address < min || address > max)
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not an IP address from {1} to {2}.", text, MinIPValue, MaxIPValue));
            return text;
        }

        private static bool TryParse(string text, out uint address)
        {
            address = 0;
            string[] parts = (text ?? string.Empty).Split('.');
            if (parts.Length != 4)
                return false;
            foreach (string part in parts)
            {
                byte octet;
                if (!byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out octet))
                    return false;
                address = (address << 8) | octet;
            }
            return true;
        }
    }

    /// <summary>Text box editing an <see cref="IPAddressCell"/>; it takes only digits and dots.</summary>
    public class IPAddressEditingControl : DataGridViewTextBoxEditingControl
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass, and other characters are dropped before
            // the base handler sees them. Every entry is still checked by ParseFormattedValue.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
