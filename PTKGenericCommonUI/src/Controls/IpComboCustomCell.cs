/*
 * Edits an IP filter entry in a DataGridView cell with a UserControl made of an address text box
 * and a prefix length combo. The cell only hands editing to this control. The control joins its
 * two parts into the cell text and splits the cell text back into them. A loading flag separates
 * programmatic fills from user edits, and a change in either part marks the cell dirty.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PTKGenericCommonUI.Controls;

namespace PTK_GenericCommonUI.Controls.IpComboCustomCell
{
    /// <summary>
    /// Text cell holding one IP filter entry "address" or "address/prefix length", edited with an
    /// address box and a prefix length combo.
    /// </summary>
    public class IpAndComboCell : DataGridViewTextBoxCell
    {
        public override Type EditType { get { return typeof(IpAndComboEditingControl); } }

        public override Type ValueType { get { return typeof(string); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Base initialization depends on EditingCell.CallTextBoxBase; EditingCell.Initialize
            // always runs after it.
            if (EditingCell.CallTextBoxBase)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            EditingCell.Initialize<IpAndComboEditingControl>(this, initialFormattedValue, dataGridViewCellStyle);
        }
    }

    /// <summary>Address text box with a prefix length combo ("" or 0..128) hosted by an <see cref="IpAndComboCell"/>.</summary>
    public class IpAndComboEditingControl : UserControl, IDataGridViewEditingControl
    {
        private readonly TextBox addressBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
        /// <summary>
        /// DropDownList accepts only listed items, so the setter adds any unknown prefix before
        /// selecting it.
        /// </summary>
        private readonly ComboBox prefixBox = new ComboBox { Dock = DockStyle.Right, Width = 48, DropDownStyle = ComboBoxStyle.DropDownList };
        private bool loading;

        public IpAndComboEditingControl()
        {
            // With its own binding context the combo does not make the form create one, which on
            // Mono rebinds the grid and ends the edit that shows this control.
            BindingContext = new BindingContext();
            // The empty item means no prefix; together with 0 to 128, the list holds 130 items.
            prefixBox.Items.Add(string.Empty);
            for (int length = 0; length <= 128; length++)
                prefixBox.Items.Add(length.ToString(CultureInfo.InvariantCulture));
            Controls.Add(addressBox);
            Controls.Add(prefixBox);
            // Both parts report through NotifyChange, which ignores changes made while loading.
            addressBox.TextChanged += (sender, e) => NotifyChange();
            prefixBox.SelectedIndexChanged += (sender, e) => NotifyChange();
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor { get { return Cursors.IBeam; } }

        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object EditingControlFormattedValue
        {
            get
            {
                string prefix = prefixBox.SelectedItem as string;
                return string.IsNullOrEmpty(prefix) ? addressBox.Text : addressBox.Text + "/" + prefix;
            }
            set
            {
                // Splits at the first slash only, so everything after it becomes the prefix; a
                // null value becomes empty text with an empty prefix.
                string[] parts = Convert.ToString(value, CultureInfo.InvariantCulture).Split(new[] { '/' }, 2);
                string prefix = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                loading = true;
                addressBox.Text = parts[0].Trim();
                // A prefix not in the list, such as abc, is added so the cell text round-trips
                // unchanged; added items stay for this control's lifetime.
                if (!prefixBox.Items.Contains(prefix))
                    prefixBox.Items.Add(prefix);
                prefixBox.SelectedItem = prefix;
                loading = false;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            addressBox.ForeColor = dataGridViewCellStyle.ForeColor;
            // Alpha is forced to 255 so the box and its background stay opaque.
            addressBox.BackColor = BackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
                // Delete and Back are kept so they edit the address text instead of reaching the
                // grid; other keys go to the control only when the grid does not want them.
                case Keys.Home: case Keys.End: case Keys.Delete: case Keys.Back:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Selects only the address text; the prefix keeps its selection.
            if (selectAll)
                addressBox.SelectAll();
        }

        private void NotifyChange()
        {
            // Fills made by the setter, and a control not yet attached to a grid, are not edits.
            if (loading || EditingControlDataGridView == null)
                return;
            EditingControlValueChanged = true;
            // Tells the grid the cell is dirty so it commits the joined text when editing ends.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
