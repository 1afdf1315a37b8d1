using System;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls
{
    /// <summary>Shared start of editing for the text cells that bring their own editing control.</summary>
    internal static class EditingCell
    {
        /// <summary>
        /// Mono's DataGridViewTextBoxCell.InitializeEditingControl puts its own text box in place of
        /// the EditType control, so the cells call that base only on the .NET Framework.
        /// </summary>
        internal static readonly bool CallTextBoxBase = Type.GetType("Mono.Runtime") == null;

        /// <summary>Applies the style and the value to the grid's editing control when it is a T.</summary>
        internal static T Initialize<T>(DataGridViewTextBoxCell cell, object initialFormattedValue, DataGridViewCellStyle style) where T : Control, IDataGridViewEditingControl
        {
            T control = cell.DataGridView.EditingControl as T;
            if (control != null)
            {
                TextBoxBase textBox = control as TextBoxBase;
                if (textBox != null)
                    textBox.MaxLength = cell.MaxInputLength;
                control.ApplyCellStyleToEditingControl(style);
                control.EditingControlFormattedValue = initialFormattedValue;
            }
            return control;
        }
    }
}
