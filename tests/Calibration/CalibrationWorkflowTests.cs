/*
 * Drives the calibration screen through CalibrationScreen and checks, for each workflow, the
 * parameters written to the device, the command values sent, the dialog texts, step texts and
 * result labels, the two button slots and which parameters were read. A constructor argument such
 * as "P_Fact_ID=0.9975" gives the device a value before the screen loads. That value later shows
 * up in the segment result, and a value such as "P_ZeroSensitivity_ID=-0.5" can be read back
 * unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace DtmUi.Tests.Calibration
{
    /// <summary>The calibration screen's workflows, run through 002's user-function view against the stand-in DTM.</summary>
    public class CalibrationWorkflowTests
    {
        /// <summary>
        /// Expected second dialog of every workflow that saves; it follows the workflow's own
        /// result dialog.
        /// </summary>
        private const string SaveOffer = "Save calibration: Do you want to save the calibration from the device to the FDR server?";

        /// <summary>
        /// Joins the two result labels with " / ". An empty segment result gives " / Calibration
        /// failed", as in the refused span adjustment.
        /// </summary>
        private static string Result(CalibrationScreen s)
        {
            return s.Field<Label>("Segment result:").Text + " / " + s.Field<Label>("Calibration result:").Text;
        }

        [Fact]
        public void ApplyWritesTheChangedScaleParameters()
        {
            using (var s = new CalibrationScreen())
            {
                // The screen starts with a single read, of the legal sealing switch, and both
                // slots in their "-" form.
                Assert.Equal(new[] { "P_Legal_Sealing_Switch_ID" }, s.Reads);
                Assert.Equal("Start- Apply-", s.Slots);

                s.Field<NumericUpDown>("Maximum capacity").Value = 2500;
                s.Field<NumericUpDown>("Scale interval").Value = 0.5m;
                // Changing a value is what moves the Apply slot to "+". After the write it returns
                // to "-" and no command is sent, so Apply only writes parameters.
                Assert.Equal("Start- Apply+", s.Slots);
                s.Click("applyButton");

                Assert.Equal(new[] { "2500", "0.5" }, new[] { s.DeviceValue("P_MaxCapacity_ID"), s.DeviceValue("P_ScaleInterval_ID") });
                Assert.Equal("Start- Apply-", s.Slots);
                Assert.Empty(s.Commands);
            }
        }

        [Fact]
        public void ApplyAfterALayoutReloadWritesTheParametersAndSendsNoCommand()
        {
            using (var s = new CalibrationScreen())
            {
                // The fields are looked up again after the layout reload, so the write goes
                // through the reloaded controls, and neither a command nor a dialog may result.
                s.Dtm.ReloadLayout();
                CalibrationScreen.Pump();
                s.Field<NumericUpDown>("Maximum capacity").Value = 2500;
                s.Click("applyButton");

                Assert.Equal("2500", s.DeviceValue("P_MaxCapacity_ID"));
                Assert.Empty(s.Commands);
                Assert.Empty(s.Dialogs);
            }
        }

        [Fact]
        public void TheoreticalCalibrationSendsSensitivityOrZeroScalingThenStores()
        {
            using (var s = new CalibrationScreen())
            {
                s.Choose("Theoretical calibration");
                s.Field<NumericUpDown>("Sensor sensitivity (mV/V)").Value = 2.5m;
                s.Click("applyButton");
                Assert.Equal("Start+ Apply-", s.Slots);
                s.Click("startButton");

                // The screen holds exactly one CheckBox here. Clearing it makes the second run
                // send "3" where the first sent "2"; each run is followed by "11" and by the same
                // two dialogs.
                CalibrationScreen.All<CheckBox>(s.Screen).Single().Checked = false;
                s.Click("applyButton");
                s.Click("startButton");

                Assert.Equal("2.5", s.DeviceValue("P_SensorSensitivity_ID"));
                Assert.Equal(new[] { "2", "11", "3", "11" }, s.Commands);
                string success = "Theoretical calibration result: The theoretical calibration was completed successfully.";
                Assert.Equal(new[] { success, SaveOffer, success, SaveOffer }, s.Dialogs);
            }
        }

        [Fact]
        public void SpanAdjustmentMeasuresTheLoadStoresSavesToTheServerAndRestarts()
        {
            using (var s = new CalibrationScreen("P_Fact_ID=0.9975"))
            {
                s.Choose("Span adjustment");
                s.Field<NumericUpDown>("Calibration load 1").Value = 150;
                s.Click("applyButton");
                s.Click("startButton");
                Assert.Equal("150", s.DeviceValue("P_CalibrationLoad1_ID"));
                // The step text names the calibration load that was written just before, 150.
                Assert.Equal(new[] { "Deposit a load of 150 on the load cell, then click Next button to start the span adjustment." }, s.Steps);
                Assert.Equal(" Next+", s.Slots);

                s.Click("applyButton");
                Assert.Equal("0.9975 / Calibration successful", Result(s));
                Assert.Equal("Span adjustment in progress... OK", s.Steps.Last());
                Assert.Equal("Save+ Next-", s.Slots);

                // SaveAnswer answers the save offer. With Yes, the 16 parameters are read back in
                // one request joined by "::".
                s.SaveAnswer = CalibrationScreen.Yes;
                s.Click("startButton");
                Assert.Equal(new[] { "Span adjustment result: The span adjustment was saved successfully.", SaveOffer }, s.Dialogs);
                Assert.Equal("P_UserCalibrationZero_ID::P_UserSpanCoeff1_ID::P_UserSpanCoeff2_ID::P_UserSpanCoeff3_ID::P_MaxCapacity_ID::P_Unit_ID::P_ScaleInterval_ID::P_DecimalPointPosition_ID::P_NbrOfSegment_ID::P_CalibrationLoad1_ID::P_CalibrationLoad2_ID::P_CalibrationLoad3_ID::P_ZeroSensitivity_ID::P_SensorSensitivity_ID::P_Max_Devisions_Number_ID::P_Restore_Device_Calibrated_Status_ID", s.Reads.Last());
                Assert.Equal("Restart+ Next-", s.Slots);

                s.Click("startButton");
                // Clicking Restart adds a second "1" after the save, and the slots return to "
                // Next+".
                Assert.Equal(new[] { "1", "4", "11", "1" }, s.Commands);
                Assert.Equal(" Next+", s.Slots);
            }
        }

        [Fact]
        public void SaveToTheServerHandsTheDeviceValuesReadBackToTheTransferFunction()
        {
            using (var s = new CalibrationScreen())
            {
                s.SaveAnswer = CalibrationScreen.Yes;
                s.Choose("Zero adjustment");
                s.Click("startButton");
                s.Click("applyButton");
                s.Click("startButton");

                // The last read request lists the 16 parameter ids joined by "::". The saved XML
                // must list the same ids in the same order, each with the value the device holds.
                string[] ids = s.Reads.Last().Split(new[] { "::" }, StringSplitOptions.None);
                var saved = XElement.Parse((string)s.Dtm.GetItem("TransferCalibrationToFDR")).Elements("Par");
                Assert.Equal(16, ids.Length);
                Assert.Equal(ids.Select(id => id + "=" + s.DeviceValue(id)), saved.Select(p => p.Attribute("Id").Value + "=" + p.Attribute("Val").Value));
                Control navigation = CalibrationScreen.All<Control>(s.Screen).Single(c => c.Name == "NavigationControl");
                // The navigation control is found by name and its flag is read by reflection. The
                // flag must be back to false once the save is done.
                Assert.False((bool)navigation.GetType().GetProperty("IsDTMFunctionExecutionInProgress").GetValue(navigation));
            }
        }

        [Fact]
        public void NegativeZeroSensitivitySurvivesApplyingTheCapacity()
        {
            // The negative starting value must come back unchanged as "-0.5" after an unrelated
            // parameter is applied.
            using (var s = new CalibrationScreen("P_ZeroSensitivity_ID=-0.5"))
            {
                s.Field<NumericUpDown>("Maximum capacity").Value = 2500;
                s.Click("applyButton");

                Assert.Equal("2500", s.DeviceValue("P_MaxCapacity_ID"));
                Assert.Equal("-0.5", s.DeviceValue("P_ZeroSensitivity_ID"));
            }
        }

        [Fact]
        public void RefusedSpanAdjustmentShowsTheErrorAndOffersRestart()
        {
            using (var s = new CalibrationScreen())
            {
                // AllowedVals lists only "1" and "11", so the "4" sent on Next is refused. The run
                // ends in the error step and the failed result, and nothing beyond the initial
                // switch is read.
                s.Dtm.SetItem("SetValue::TAG_USERFUNCTION", "<Par Id='P_Command_ID' AllowedVals='1,11'/>");
                s.Choose("Span adjustment");
                s.Click("applyButton");
                s.Click("startButton");
                s.Click("applyButton");

                Assert.Equal(new[] { "1", "4" }, s.Commands);
                Assert.Equal("Span adjustment in progress... Error", s.Steps.Last());
                Assert.Equal(" / Calibration failed", Result(s));
                Assert.Equal("Restart+ Next-", s.Slots);
                Assert.Equal(new[] { "P_Legal_Sealing_Switch_ID" }, s.Reads);
            }
        }

        /// <summary>
        /// Each segment adds one command: 5, 6 and 7 for one segment, then 8 and 9 for the second
        /// and third segments, always ending in "11".
        /// </summary>
        [Theory]
        [InlineData("1", new[] { "5", "6", "7", "11" })]
        [InlineData("2", new[] { "5", "6", "7", "8", "11" })]
        [InlineData("3", new[] { "5", "6", "7", "8", "9", "11" })]
        public void PhysicalCalibrationAcquiresZeroAndEachSegmentThenStores(string segments, string[] commands)
        {
            using (var s = new CalibrationScreen("P_Fact_ID=1.0042"))
            {
                s.Choose("Physical calibration");
                s.Field<ComboBox>("Number of segments").SelectedItem = segments;
                s.Click("applyButton");
                s.Click("startButton");
                Assert.Equal(segments, s.DeviceValue("P_NbrOfSegment_ID"));
                Assert.Equal("Restart- Next+", s.Slots);

                // Next is clicked segments + 1 times, so three segments take four clicks before
                // the result shows.
                for (int i = 0; i <= int.Parse(segments); i++)
                {
                    s.Click("applyButton");
                }

                Assert.Equal("1.0042 / Calibration successful", Result(s));
                Assert.EndsWith("OK", s.Steps.Last());
                Assert.Equal("Save+ Next-", s.Slots);
                s.Click("startButton");
                Assert.Equal(commands, s.Commands);
                Assert.Equal(new[] { "Physical calibration result: The physical calibration was saved successfully.", SaveOffer }, s.Dialogs);
                Assert.Equal("Restart+ Next-", s.Slots);
            }
        }

        [Fact]
        public void ZeroAdjustmentAdjustsOnNextAndStoresOnce()
        {
            using (var s = new CalibrationScreen("P_Fact_ID=0.0003"))
            {
                s.Choose("Zero adjustment");
                Assert.Equal("Start+ Apply-", s.Slots);
                // Start sends no command in this workflow. After Next and the save, the commands
                // are "10" and then "11".
                s.Click("startButton");
                Assert.Empty(s.Commands);
                Assert.Equal(" Next+", s.Slots);

                s.Click("applyButton");
                Assert.Equal("0.0003 / Calibration successful", Result(s));
                s.Click("startButton");

                Assert.Equal(new[] { "10", "11" }, s.Commands);
                Assert.Equal(new[] { "Zero adjustment result: The zero adjustment was saved successfully.", SaveOffer }, s.Dialogs);
            }
        }

        [Fact]
        public void RestartStartsTheRunningCalibrationAgainAndHomeCancelsIt()
        {
            using (var s = new CalibrationScreen())
            {
                s.Choose("Physical calibration");
                s.Click("applyButton");
                s.Click("startButton");
                s.Click("applyButton");
                // Mid-run, after the first Next, both Restart and Next are offered.
                Assert.Equal("Restart+ Next+", s.Slots);

                s.Click("startButton");
                // Restart clears the steps and begins the run again, which repeats "5" and "6".
                // Home then adds "1", unchecks every workflow radio button and shows Cancel in
                // place of Home.
                Assert.Empty(s.Steps);
                Assert.Equal("Restart- Next+", s.Slots);
                s.Click("applyButton");
                s.Click("homeButton");

                Assert.Equal(new[] { "5", "6", "5", "6", "1" }, s.Commands);
                Assert.Equal("Start- Apply-", s.Slots);
                Assert.DoesNotContain(CalibrationScreen.All<RadioButton>(s.Screen), r => r.Checked);
                Assert.True(s.Button("cancelButton").Visible);
                Assert.False(s.Button("homeButton").Visible);
            }
        }

        [Fact]
        public void CancelClosesTheScreen()
        {
            using (var s = new CalibrationScreen())
            {
                s.Click("cancelButton");

                // Cancel closes the screen exactly once and sends no command.
                Assert.Equal(1, s.Closes);
                Assert.Empty(s.Commands);
            }
        }

        [Fact]
        public void SetLegalSealingSwitchDisablesCalibrationAndRetryReadsItAgain()
        {
            using (var s = new CalibrationScreen("P_Legal_Sealing_Switch_ID=1"))
            {
                Control initiator = CalibrationScreen.All<Control>(s.Screen).Single(c => c.Name == "CalibrationInitiator");
                // With the switch at 1 the initiator is disabled and only Retry is offered. A
                // retry that reads 1 again changes nothing.
                Assert.Equal(" Retry+", s.Slots);
                Assert.False(initiator.Enabled);
                s.Click("applyButton");
                Assert.Equal(" Retry+", s.Slots);

                s.Device("P_Legal_Sealing_Switch_ID=0");
                s.Click("applyButton");

                // There are three reads: the initial one and one per Retry. Once the switch reads
                // 0, the normal Start and Apply slots and the initiator come back.
                Assert.Equal(Enumerable.Repeat("P_Legal_Sealing_Switch_ID", 3), s.Reads);
                Assert.Equal("Start- Apply-", s.Slots);
                Assert.True(initiator.Enabled);
            }
        }

        [Fact]
        public void GoingOfflineDisablesTheCalibrationAndGoingOnlineLoadsItAgain()
        {
            using (var s = new CalibrationScreen())
            {
                Control initiator = CalibrationScreen.All<Control>(s.Screen).Single(c => c.Name == "CalibrationInitiator");

                s.Dtm.SetConnection(false);
                CalibrationScreen.Pump();
                Assert.False(initiator.Enabled);
                Assert.Equal(" Retry+", s.Slots);

                s.Dtm.SetConnection(true);
                CalibrationScreen.Pump();
                Assert.True(initiator.Enabled);
                Assert.Equal("Start- Apply-", s.Slots);
                // There are two reads of the switch, the initial load and the reload on going
                // online; going offline adds no read.
                Assert.Equal(Enumerable.Repeat("P_Legal_Sealing_Switch_ID", 2), s.Reads);
            }
        }
    }
}
