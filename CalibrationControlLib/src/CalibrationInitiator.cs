/*
 * Shows and edits the upper part of a calibration. Four radio buttons choose the calibration type,
 * and eight fields hold scale parameters and calibration values, matched by index to ParameterIDs.
 * ShowParameters copies values and limits from globalData.Collection into the fields.
 * WriteParameters copies the fields back and passes every parameter it found to
 * globalData.MainScreen in a single call. User edits and type selections go through two handlers
 * that set globalData.CurrentCalibrationState, and isShowingParameters keeps values loaded by
 * ShowParameters from counting as edits. InitializeComponent must run before either method, since
 * it builds the fields array they index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalibrationControlLib.Helper;
using CustomScreenInterface;

namespace CalibrationControlLib
{
    /// <summary>
    /// Upper panel of the calibration screen: the calibration type, the scale parameters and the
    /// calibration values. Selecting a type or changing a value sets the matching calibration
    /// state; WriteParameters writes the values to the device.
    /// </summary>
    public class CalibrationInitiator : UserControl
    {
        /// <summary>
        /// The device parameters shown in this panel, in the order of the fields
        /// </summary>
        internal static readonly string[] ParameterIDs =
        {
            "P_MaxCapacity_ID", "P_ScaleInterval_ID", "P_SensorSensitivity_ID", "P_ZeroSensitivity_ID",
            "P_NbrOfSegment_ID", "P_CalibrationLoad1_ID", "P_CalibrationLoad2_ID", "P_CalibrationLoad3_ID"
        };

        /// <summary>
        /// Holds the shared calibration state, the parameter collection and the main screen. It is
        /// assigned before InitializeComponent attaches the change handlers that use it.
        /// </summary>
        private readonly GlobalData globalData;

        /// <summary>
        /// Set while values are shown from the data set, so that they do not count as changes
        /// </summary>
        private bool isShowingParameters;

        private RadioButton rbTheoretical;
        private RadioButton rbSpanAdjustment;
        private RadioButton rbPhysical;
        private RadioButton rbZeroAdjustment;
        private NumericUpDown tbMaxCapacity;
        private NumericUpDown tbScaleInterval;
        private NumericUpDown tbSensorSensitivity;
        private NumericUpDown tbZeroSensitivity;
        private ComboBox cbNbrOfSegment;
        private Label lProgress;
        /// <summary>
        /// Same order as ParameterIDs: index 4 is the segment combo, and every other entry is a
        /// NumericUpDown.
        /// </summary>
        private Control[] fields;

        public NumericUpDown tbCalibLoad1;
        public NumericUpDown tbCalibLoad2;
        public NumericUpDown tbCalibLoad3;
        public CheckBox checkBoxSensorSensit;

        public CalibrationInitiator(GlobalData data)
        {
            globalData = data;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the values of the screen's parameter collection. A numeric field takes its range
        /// from the parameter's limits where the data gives them.
        /// </summary>
        internal void ShowParameters()
        {
            // Setting Minimum, Maximum or Value below can raise ValueChanged; this flag makes that
            // handler return at once.
            isShowingParameters = true;
            for (int i = 0; i < ParameterIDs.Length; i++)
            {
                IParameter parameter = globalData.Collection.GetParameterFromID(ParameterIDs[i]);
                NumericUpDown numericField = fields[i] as NumericUpDown;
                decimal value;
                // A parameter missing from the collection leaves its field as it was.
                if (parameter == null)
                    continue;
                // Only the segment combo fails the cast, and it is set by item instead of being
                // parsed.
                if (numericField == null)
                {
                    cbNbrOfSegment.SelectedItem = parameter.ParameterCurrentValue;
                    continue;
                }
                // A limit that does not parse keeps the previous range, which starts at 0 to
                // 1000000 from AddNumericField.
                if (TryParse(parameter.ParameterLowLimit, out value))
                    numericField.Minimum = value;
                if (TryParse(parameter.ParameterHighLimit, out value))
                    numericField.Maximum = value;
                if (TryParse(parameter.ParameterCurrentValue, out value))
                    numericField.Value = Math.Max(numericField.Minimum, Math.Min(numericField.Maximum, value));
            }
            isShowingParameters = false;
        }

        private static bool TryParse(string text, out decimal value)
        {
            // Invariant culture makes device values read the same whatever the UI culture;
            // NumberStyles.Float also accepts exponent forms such as 1E3.
            return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Writes the values of the panel to the device parameters of the collection.
        /// </summary>
        public void WriteParameters()
        {
            List<IParameter> parameters = new List<IParameter>();
            // Every parameter found is written, changed or not, and IDs missing from the
            // collection are skipped.
            for (int i = 0; i < ParameterIDs.Length; i++)
            {
                IParameter parameter = globalData.Collection.GetParameterFromID(ParameterIDs[i]);
                NumericUpDown numericField = fields[i] as NumericUpDown;
                if (parameter != null)
                {
                    // Numbers are written with the invariant decimal point, not the UI culture's
                    // separator; the combo writes its item text.
                    parameter.ParameterCurrentValue = numericField == null ? fields[i].Text : numericField.Value.ToString(CultureInfo.InvariantCulture);
                    parameters.Add(parameter);
                }
            }
            // No device call is made when none of the IDs is in the collection.
            if (parameters.Count > 0)
            {
                globalData.MainScreen.WriteParameters(parameters, false);
            }
        }

        public void DisplayProgressMessage(bool isVisible, string message)
        {
            lProgress.Text = message;
            lProgress.Visible = isVisible;
        }

        /// <summary>
        /// "1", "2" or "3"
        /// </summary>
        public string GetNumberOfSelectedSegments()
        {
            return cbNbrOfSegment.Text;
        }

        internal void ClearCalibrationSelection()
        {
            // Each unchecked button raises CheckedChanged, but CalibrationTypeChanged ignores
            // unchecks, so the calibration state stays as it was.
            rbTheoretical.Checked = rbSpanAdjustment.Checked = rbPhysical.Checked = rbZeroAdjustment.Checked = false;
        }

        private void CalibrationTypeChanged(object sender, EventArgs e)
        {
            // Switching buttons raises the event for both the unchecked and the newly checked
            // button; only the checked one sets a state.
            if (!((RadioButton)sender).Checked)
                return;
            // Any other sender is taken as rbZeroAdjustment, the only remaining button wired to
            // this handler.
            if (sender == rbTheoretical)
                globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithTheoriticalCalibrationSelection;
            else if (sender == rbSpanAdjustment)
                globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithSpanAdjustmentSelection;
            else if (sender == rbPhysical)
                globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithPhysicalCalibrationSelection;
            else
                globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithZeroAdjustmentSelection;
        }

        /// <summary>
        /// A scale parameter change is its own state; other values count only for the calibration
        /// type that uses them.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            if (isShowingParameters)
                return;
            // Order matters: capacity and interval set the scale state whatever type is checked.
            // Other fields change the state only under their own type and otherwise leave it
            // untouched.
            if (sender == tbMaxCapacity || sender == tbScaleInterval)
                globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithScaleparameterChanged;
            else if (rbTheoretical.Checked && (sender == tbSensorSensitivity || sender == tbZeroSensitivity || sender == checkBoxSensorSensit))
                globalData.CurrentCalibrationState = CalibrationStates.TheoriticalCalibrationWithSensitivityChanged;
            else if (rbSpanAdjustment.Checked && sender == tbCalibLoad1)
                globalData.CurrentCalibrationState = CalibrationStates.SpanAdjustmentWithCalibLoad1Changed;
            else if (rbPhysical.Checked && (sender == tbCalibLoad1 || sender == tbCalibLoad2 || sender == tbCalibLoad3 || sender == cbNbrOfSegment))
                globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithValueChanged;
        }

        #region Layout

        /// <summary>
        /// Handlers are attached after initial values such as the checked box and SelectedIndex 0
        /// are set, so building the panel changes no calibration state.
        /// </summary>
        private void InitializeComponent()
        {
            GroupBox gbCalibrationType = new GroupBox { Text = "Calibration type", Location = new Point(10, 5), Size = new Size(200, 125) };
            rbTheoretical = AddRadioButton(gbCalibrationType, "Theoretical calibration", 20);
            rbSpanAdjustment = AddRadioButton(gbCalibrationType, "Span adjustment", 45);
            rbPhysical = AddRadioButton(gbCalibrationType, "Physical calibration", 70);
            rbZeroAdjustment = AddRadioButton(gbCalibrationType, "Zero adjustment", 95);
            Controls.Add(gbCalibrationType);

            tbMaxCapacity = AddNumericField("Maximum capacity", 230, 10, 3);
            tbScaleInterval = AddNumericField("Scale interval", 230, 38, 3);
            tbSensorSensitivity = AddNumericField("Sensor sensitivity (mV/V)", 230, 66, 5);
            tbZeroSensitivity = AddNumericField("Zero sensitivity (mV/V)", 230, 94, 5);
            checkBoxSensorSensit = new CheckBox { Text = "Sensor sensitivity calibration", Location = new Point(230, 120), AutoSize = true, Checked = true };
            checkBoxSensorSensit.CheckedChanged += ValueChanged;
            Controls.Add(checkBoxSensorSensit);

            Controls.Add(new Label { Text = "Number of segments", Location = new Point(560, 13), AutoSize = true });
            cbNbrOfSegment = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(720, 10), Size = new Size(120, 21) };
            cbNbrOfSegment.Items.AddRange(new object[] { "1", "2", "3" });
            cbNbrOfSegment.SelectedIndex = 0;
            cbNbrOfSegment.SelectedIndexChanged += ValueChanged;
            Controls.Add(cbNbrOfSegment);
            tbCalibLoad1 = AddNumericField("Calibration load 1", 560, 38, 3);
            tbCalibLoad2 = AddNumericField("Calibration load 2", 560, 66, 3);
            tbCalibLoad3 = AddNumericField("Calibration load 3", 560, 94, 3);

            lProgress = new Label { Location = new Point(10, 145), AutoSize = true, Visible = false };
            Controls.Add(lProgress);
            fields = new Control[] { tbMaxCapacity, tbScaleInterval, tbSensorSensitivity, tbZeroSensitivity, cbNbrOfSegment, tbCalibLoad1, tbCalibLoad2, tbCalibLoad3 };
            Name = "CalibrationInitiator";
            Size = new Size(871, 170);
        }

        /// <summary>
        /// All four buttons share one group box, so WinForms keeps at most one of them checked.
        /// </summary>
        private RadioButton AddRadioButton(GroupBox group, string text, int y)
        {
            RadioButton radioButton = new RadioButton { Text = text, Location = new Point(12, y), AutoSize = true };
            radioButton.CheckedChanged += CalibrationTypeChanged;
            group.Controls.Add(radioButton);
            return radioButton;
        }

        private NumericUpDown AddNumericField(string label, int x, int y, int decimalPlaces)
        {
            // The label sits at x and the field 160 pixels to its right, with the label 3 pixels
            // lower for alignment. Minimum stays at 0 until ShowParameters applies the device
            // limits.
            NumericUpDown field = new NumericUpDown { Location = new Point(x + 160, y), Size = new Size(120, 20), DecimalPlaces = decimalPlaces, Maximum = 1000000 };
            field.ValueChanged += ValueChanged;
            Controls.Add(new Label { Text = label, Location = new Point(x, y + 3), AutoSize = true });
            Controls.Add(field);
            return field;
        }

        #endregion
    }
}
