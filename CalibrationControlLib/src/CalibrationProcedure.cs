/*
 * Displays calibration progress: a list of step texts, the segment result, a colored calibration
 * result, and a progress label that callers show or hide along with its message. Each method
 * simply replaces what its control shows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CalibrationControlLib
{
    /// <summary>
    /// Middle panel of the calibration screen: the steps of the running calibration, the measured
    /// segment result, the calibration result and the progress message.
    /// </summary>
    public class CalibrationProcedure : UserControl
    {
        private ListBox lbUserInformation;
        private Label lSegmentResult;
        private Label lCalibResult;
        private Label lProgress;

        public CalibrationProcedure()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the step list.
        /// </summary>
        public void UpdateUserInformation(List<string> userInformation)
        {
            lbUserInformation.Items.Clear();
            // ToArray copies the list, so later changes to the caller's list do not reach the
            // display.
            lbUserInformation.Items.AddRange(userInformation.ToArray());
        }

        public void ChangeCalibResult(string result, bool isSuccessful)
        {
            lCalibResult.Text = result;
            // Green marks success and red marks failure.
            lCalibResult.ForeColor = isSuccessful ? Color.Green : Color.Red;
        }

        /// <summary>
        /// Shows the factory measurement read after the last step.
        /// </summary>
        public void SetSegmentResult(string result)
        {
            lSegmentResult.Text = result;
        }

        public void DisplayProgressMessage(bool isVisible, string message)
        {
            // The text is set even when the label is hidden, so the message is ready once it is
            // shown.
            lProgress.Text = message;
            lProgress.Visible = isVisible;
        }

        #region Layout

        private void InitializeComponent()
        {
            lbUserInformation = new ListBox { Location = new Point(10, 10), Size = new Size(851, 160), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, HorizontalScrollbar = true };
            lSegmentResult = new Label { Location = new Point(170, 180), AutoSize = true };
            lCalibResult = new Label { Location = new Point(170, 205), AutoSize = true, Font = new Font("Tahoma", 8.25F, FontStyle.Bold) };
            lProgress = new Label { Location = new Point(10, 235), AutoSize = true, Visible = false };
            Controls.Add(lbUserInformation);
            Controls.Add(new Label { Text = "Segment result:", Location = new Point(10, 180), AutoSize = true });
            Controls.Add(lSegmentResult);
            Controls.Add(new Label { Text = "Calibration result:", Location = new Point(10, 205), AutoSize = true });
            Controls.Add(lCalibResult);
            Controls.Add(lProgress);
            Name = "CalibrationProcedure";
            Size = new Size(871, 260);
        }

        #endregion
    }
}
