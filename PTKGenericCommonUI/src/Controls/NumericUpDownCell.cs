/*
 * Supplies a DataGridView text cell whose editor is a NumericUpDown. When editing starts,
 * InitializeEditingControl copies the cell's range and step into the shared editing control while
 * its loading flag is set, so loading the first value raises no dirty notification. As the user
 * edits, text and value changes mark the current cell dirty through NotifyChange. On commit the
 * grid passes the typed text to ParseFormattedValue, which clamps it and stores it as an
 * invariant-culture string, so the stored value doesn't depend on the user's locale.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls.NumericUpDownCell
{
    /// <summary>
    /// Text cell edited with a NumericUpDown stepping by ChangeInterval; a committed value is an
    /// invariant number string kept within Minimum..Maximum. Tag carries the caller's unit scaling.
    /// </summary>
    public class NumericUpDownCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Minimum keeps decimal's default of 0, so a new cell ranges 0..100 with a step of 1.
        /// </summary>
        public NumericUpDownCell()
        {
            Maximum = 100;
            ChangeInterval = 1;
        }

        public decimal Minimum { get; set; }

        public decimal Maximum { get; set; }

        public int ChangeInterval { get; set; }

        public override Type EditType { get { return typeof(NumericUpDownEditingControl); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            NumericUpDownEditingControl control = DataGridView.EditingControl as NumericUpDownEditingControl;
            if (control != null)
            {
                // Set before any range change so the ValueChanged and TextChanged events raised
                // while the control is loaded don't mark the cell dirty; it is cleared only after
                // initialization ends.
                control.loading = true;
                // NumericUpDown raises Maximum when Minimum is set above it, so Minimum is capped
                // at Maximum first; with Minimum 150 and Maximum 100 the control's range becomes
                // 100..100.
                control.Minimum = Math.Min(Minimum, Maximum);
                control.Maximum = Maximum;
                control.Increment = ChangeInterval;
            }
            if (EditingCell.CallTextBoxBase)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            EditingCell.Initialize<NumericUpDownEditingControl>(this, initialFormattedValue, dataGridViewCellStyle);
            if (control != null)
                control.loading = false;
        }

        /// <summary>Parses the edited text and clamps it to Minimum..Maximum; blank text gives null.</summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            string text = Convert.ToString(formattedValue, CultureInfo.CurrentCulture);
            if (string.IsNullOrWhiteSpace(text))
                return null;
            // Text that isn't a number in the current culture throws here. With a range of 0..100,
            // "150" gives "100", and in a culture with a decimal comma "-2,5" gives "0".
            decimal number = decimal.Parse(text, NumberStyles.Number, CultureInfo.CurrentCulture);
            return Math.Max(Minimum, Math.Min(Maximum, number)).ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>NumericUpDown hosted by a <see cref="NumericUpDownCell"/> while it is edited.</summary>
    public class NumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        /// <summary>
        /// True while the cell loads the control; NotifyChange ignores every change then.
        /// </summary>
        internal bool loading;

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor { get { return Cursors.Default; } }

        public bool RepositionEditingControlOnValueChange { get { return false; } }

        /// <summary>The text as typed; the cell parses and clamps it on commit.</summary>
        public object EditingControlFormattedValue
        {
            get { return Text; }
            set
            {
                decimal number;
                // The previous flag is restored rather than cleared, so a call made during
                // InitializeEditingControl leaves loading set until that method ends.
                bool wasLoading = loading;
                loading = true;
                // Text that doesn't parse leaves Value unchanged; numbers are clamped first
                // because NumericUpDown rejects a Value outside its range.
                if (decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Number, CultureInfo.CurrentCulture, out number))
                    Value = Math.Max(Minimum, Math.Min(Maximum, number));
                loading = wasLoading;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            // Alpha is forced to 255 because this control can't take a transparent or translucent
            // BackColor.
            BackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Navigation and deletion keys always stay in the control; any other key reaches it
            // only when the grid doesn't claim it, so keys the grid handles, such as Tab, still
            // move between cells.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
                case Keys.Home: case Keys.End: case Keys.Delete: case Keys.Back:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                Select(0, Text.Length);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            NotifyChange();
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            NotifyChange();
        }

        private void NotifyChange()
        {
            if (loading || EditingControlDataGridView == null)
                return;
            EditingControlValueChanged = true;
            // Tells the grid the current cell holds an uncommitted change, so the grid will commit
            // the value.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
