using System;
using System.Windows.Forms;
using PTKGenericCommonUI.Controls;

namespace PTK_GenericCommonUI.Controls.TwoButtonControl
{
    /// <summary>
    /// Text cell showing its text, and an Add and a Remove button while edited; the caller hooks the
    /// buttons through ButtonControl.
    /// </summary>
    public class TwoButtonControlCell : DataGridViewTextBoxCell
    {
        public override Type EditType { get { return typeof(TwoButtonEditingControl); } }

        /// <summary>The buttons shown while this cell is edited; null when no editing control is shown.</summary>
        public TwoButtonEditingControl ButtonControl
        {
            get { return DataGridView == null ? null : DataGridView.EditingControl as TwoButtonEditingControl; }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (EditingCell.CallTextBoxBase)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            EditingCell.Initialize<TwoButtonEditingControl>(this, initialFormattedValue, dataGridViewCellStyle);
        }

        /// <summary>
        /// A cell set editable stays editable in a read-only column, as on the .NET Framework; Mono's
        /// grid takes the column's read-only state for the cell and would not show the buttons.
        /// </summary>
        public override DataGridViewElementStates GetInheritedState(int rowIndex)
        {
            DataGridViewElementStates state = base.GetInheritedState(rowIndex);
            return ReadOnly ? state : state & ~DataGridViewElementStates.ReadOnly;
        }
    }

    /// <summary>Add and Remove buttons hosted by a <see cref="TwoButtonControlCell"/>; the cell text is left as it is.</summary>
    public class TwoButtonEditingControl : UserControl, IDataGridViewEditingControl
    {
        private readonly Button addButton = new Button { Text = "Add", Dock = DockStyle.Left, Width = 70 };
        private readonly Button removeButton = new Button { Text = "Remove", Dock = DockStyle.Left, Width = 70 };
        private object text;

        public TwoButtonEditingControl()
        {
            Controls.Add(removeButton);
            Controls.Add(addButton);
        }

        public Button GetAddButtonHandle()
        {
            return addButton;
        }

        public Button GetRemoveButtonHandle()
        {
            return removeButton;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor { get { return Cursors.Default; } }

        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object EditingControlFormattedValue
        {
            get { return text; }
            set { text = value; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return text;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return (keyData & Keys.KeyCode) == Keys.Space;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }
    }
}
