using System;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls.SpecialTimeControl
{
    /// <summary>Text cell for a time offset such as "+05:30" (hours from GMT), kept as the raw string.</summary>
    public class SpecialTimeControlCell : DataGridViewTextBoxCell
    {
        public override Type EditType { get { return typeof(SpecialTimeEditingControl); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (EditingCell.CallTextBoxBase)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            else
                EditingCell.Initialize<SpecialTimeEditingControl>(this, initialFormattedValue, dataGridViewCellStyle);
        }
    }

    /// <summary>Text box editing a <see cref="SpecialTimeControlCell"/>; it takes only digits, signs and ':'.</summary>
    public class SpecialTimeEditingControl : DataGridViewTextBoxEditingControl
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && "+-:".IndexOf(e.KeyChar) < 0)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
