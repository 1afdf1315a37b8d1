/*
 * Lets a DataGridView cell hold a DateTime and edit it with a DateTimePicker. The cell configures
 * the picker when editing starts. Both sides exchange text in ValueFormat, the current culture's
 * short date plus long time, and ParseFormattedValue turns that text back into a DateTime. The
 * picker's loading flag marks programmatic changes, so only user changes flag the cell as dirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls.DateTimePickerCell
{
    /// <summary>
    /// Text cell holding a DateTime, edited with a date/time picker; with IsOffset the picker shows
    /// the time only, with up/down buttons.
    /// </summary>
    public class DateTimePickerCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// True gives a time-only spin picker; false gives the full date and time in ValueFormat
        /// with a drop-down calendar.
        /// </summary>
        public bool IsOffset { get; set; }

        public override Type EditType { get { return typeof(DateTimePickerEditingControl); } }

        public override Type ValueType { get { return typeof(DateTime); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // All picker steps are skipped when the grid's editing control is of another type.
            DateTimePickerEditingControl control = DataGridView.EditingControl as DateTimePickerEditingControl;
            if (control != null)
            {
                // Set before the format and value change so OnValueChanged does not mark the cell
                // dirty; it is cleared once the stored value is loaded.
                control.loading = true;
                control.Format = IsOffset ? DateTimePickerFormat.Time : DateTimePickerFormat.Custom;
                // Set in both modes, but the picker applies it only when Format is Custom.
                control.CustomFormat = DateTimePickerEditingControl.ValueFormat;
                control.ShowUpDown = IsOffset;
            }
            // Base initialization depends on EditingCell.CallTextBoxBase; EditingCell.Initialize
            // then always runs.
            if (EditingCell.CallTextBoxBase)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            EditingCell.Initialize<DateTimePickerEditingControl>(this, initialFormattedValue, dataGridViewCellStyle);
            if (control != null)
            {
                // The picker starts from the stored DateTime itself, not from its shorter display text.
                object value = GetValue(rowIndex);
                if (value is DateTime)
                    control.EditingControlFormattedValue = ((DateTime)value).ToString(DateTimePickerEditingControl.ValueFormat, CultureInfo.CurrentCulture);
                control.loading = false;
            }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Text that does not parse in the current culture throws FormatException, which
            // refuses the entry.
            return DateTime.Parse(Convert.ToString(formattedValue, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
        }
    }

    /// <summary>DateTimePicker hosted by a <see cref="DateTimePickerCell"/> while it is edited.</summary>
    public class DateTimePickerEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        internal bool loading;

        /// <summary>Current-culture short date and long time, as exchanged with the cell.</summary>
        internal static string ValueFormat
        {
            get
            {
                // Built on each call, so it follows culture changes; for en-US it is M/d/yyyy
                // h:mm:ss tt.
                DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
                return format.ShortDatePattern + " " + format.LongTimePattern;
            }
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor { get { return Cursors.Default; } }

        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object EditingControlFormattedValue
        {
            // Always includes the date, even in time-only mode, so ParseFormattedValue gets a full
            // DateTime.
            get { return Value.ToString(ValueFormat, CultureInfo.CurrentCulture); }
            set
            {
                DateTime date;
                // Saving and restoring loading keeps it set when the cell calls this during
                // initialization, and limits it to this call otherwise.
                bool wasLoading = loading;
                loading = true;
                // Text that does not parse leaves Value unchanged. Values outside MinDate..MaxDate
                // are clamped, because DateTimePicker refuses them.
                if (DateTime.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    Value = date < MinDate ? MinDate : date > MaxDate ? MaxDate : date;
                loading = wasLoading;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            // Alpha is forced to 255 so a transparent grid back color becomes opaque.
            CalendarMonthBackground = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Navigation keys stay with the picker to move between date parts or spin values;
            // other keys go to it only when the grid does not want them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
                case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            // Programmatic loads, and a picker not attached to a grid, do not count as edits.
            if (loading || EditingControlDataGridView == null)
                return;
            EditingControlValueChanged = true;
            // Marks the cell dirty so the grid commits the value when editing ends.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
