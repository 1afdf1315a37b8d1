/*
 * Hosts the MonitoringUI control on a form and initialises it through IDtmActiveXControl as a
 * frame would, using a RecordingDtm that supplies its data and records unregistrations. xUnit
 * builds a new instance per test, so each test starts from a freshly initialised, shown and pumped
 * window, and Dispose releases it afterwards. The tests read the resulting controls: layout order,
 * monitoring values and their bold state, texts, and the release path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FrameStandIn;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using ObriVan;
using ObriVan.Views.MonitoringView;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Xunit;

namespace DtmUi.Tests.ObriVan
{
    /// <summary>ObriVan.MonitoringUI initialised as the frame initialises it, with the stand-in DTM and its Data/ObriVan.MonitoringUI.xml.</summary>
    public class MonitoringUITests : IDisposable
    {
        private const string ProgId = "ObriVan.MonitoringUI";
        /// <summary>
        /// {0} is filled with the DTM's FunctionId to form the function call passed to Init.
        /// </summary>
        private const string FunctionCall = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fct=\"x-schema:DTMFunctionsSchema.xml\"><FunctionCall fct:functionId=\"{0}\"/></FDT>";
        private readonly RecordingDtm _dtm = new RecordingDtm();
        private readonly Form _form = new Form { Width = 1000, Height = 700 };
        private readonly MonitoringUI _ui = new MonitoringUI { Dock = DockStyle.Fill };
        private readonly string _invokeId = Guid.NewGuid().ToString();

        public MonitoringUITests()
        {
            _form.Controls.Add(_ui);
            // Init must return true; the invoke id passed here is the one expected later at
            // unregistration.
            Assert.True(((IDtmActiveXControl)_ui).Init(_invokeId, string.Format(FunctionCall, _dtm.FunctionId), _dtm));
            _form.Show();
            Pump();
        }

        public void Dispose()
        {
            // The release test has already released the control and cleared ViewModel, so a second
            // PrepareToRelease is skipped.
            if (_ui.ViewModel != null)
            {
                ((IDtmActiveXControl)_ui).PrepareToRelease();
            }
            _form.Dispose();
        }

        private static IEnumerable<T> All<T>(Control root) where T : Control
        {
            // Flattens the control tree at any depth, listing each control before its own
            // descendants.
            return root.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(All<T>(c)));
        }

        private static void Pump()
        {
            // Several message rounds let work queued by initialisation or by NotifyUI run before
            // the asserts.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>The value field of the monitoring control with that label.</summary>
        private Label Shown(string label)
        {
            var control = All<MonitoringControl>(_ui).Single(c => c.ViewModelElement.Label == label);
            // The value field is told apart by its Fixed3D border, and each monitoring control
            // must have exactly one.
            return control.Controls.OfType<Label>().Single(l => l.BorderStyle == BorderStyle.Fixed3D);
        }

        [Fact]
        public void WindowShowsCaptionStaticTextAndMonitoringControlsLaidOutFromTheLayout()
        {
            // The COM ProgId attribute must match the id the RecordingDtm is created with.
            Assert.Equal(ProgId, ((ProgIdAttribute)Attribute.GetCustomAttribute(typeof(MonitoringUI), typeof(ProgIdAttribute))).Value);
            var caption = All<FdtCaptionControl>(_ui).Single();
            var text = All<FdtStaticTextControl>(_ui).Single();
            var monitors = All<MonitoringControl>(_ui).ToList();
            Assert.Equal("Monitoring", caption.Controls[0].Text);
            Assert.Equal("Values read cyclically from the device", text.Controls[0].Text);
            Assert.Equal(new[] { "Gross weight", "Temperature" }, monitors.Select(m => m.Controls[0].Text));

            // Column layout, each control in a new row: one below the other, all on screen.
            var controls = new Control[] { caption, text, monitors[0], monitors[1] };
            for (int i = 1; i < controls.Length; i++)
            {
                // Each control must start at or below the bottom of the one before it; the failure
                // message shows both positions.
                Assert.True(controls[i].Top >= controls[i - 1].Bottom, controls[i].Top + " < " + controls[i - 1].Bottom);
            }
            Assert.All(controls, c => Assert.True(c.Visible && c.Width > 0));
        }

        [Fact]
        public void MonitoringValuesComeFromTheDtmsDataAndChangeWhenTheDtmSendsNewData()
        {
            Assert.Equal("12.5 kg", Shown("Gross weight").Text);
            Assert.False(Shown("Gross weight").Font.Bold);
            Assert.Equal("21.3 °C", Shown("Temperature").Text);
            // Temperature starts bold and Gross weight does not; the update below sends weight
            // with modified="true", and it then turns bold.
            Assert.True(Shown("Temperature").Font.Bold);

            // Only TAG_MON_WEIGHT is sent, so Temperature keeps its text.
            _dtm.NotifyUI(100, "<ViewData><ControlData tag=\"TAG_MON_WEIGHT\" value=\"13.1 kg\" modified=\"true\" /></ViewData>");
            Pump();

            Assert.Equal("13.1 kg", Shown("Gross weight").Text);
            Assert.True(Shown("Gross weight").Font.Bold);
            Assert.Equal("21.3 °C", Shown("Temperature").Text);
        }

        [Fact]
        public void TextsComeFromTheDtmElseFromTheDefaultStrings()
        {
            // UI_TEXT_42 is in the DTM's data; UI_TEXT_0 and UI_TEXT_47 are not.
            Assert.Equal("Close view", All<ActionAreaButton>(_ui).Single().Text);
            var statusTexts = All<Label>(All<PTKStatusArea>(_ui).Single()).Select(l => l.Text).ToList();
            Assert.Contains("Connected", statusTexts);
            Assert.Contains("Device/Data Set", statusTexts);
        }

        [Fact]
        public void ClosingReleasesTheControlsAndUnregistersFromTheDtm()
        {
            // Release returns true, unregisters once with the same invoke id, clears ViewModel and
            // removes the monitoring controls.
            Assert.True(((IDtmActiveXControl)_ui).PrepareToRelease());

            Assert.Equal(new[] { _invokeId }, _dtm.Unregistered);
            Assert.Null(_ui.ViewModel);
            Assert.Empty(All<MonitoringControl>(_ui));
        }

        /// <summary>The stand-in DTM, recording unregistrations.</summary>
        private sealed class RecordingDtm : StandInDtm, IPrivateActiveXRegistration
        {
            public readonly List<string> Unregistered = new List<string>();

            /// <summary>
            /// The DTM is created under the same ProgId as the control.
            /// </summary>
            public RecordingDtm() : base(ProgId) { }

            void IPrivateActiveXRegistration.UnregisterActiveXControl(string invokeId, bool unlockDataSet)
            {
                Unregistered.Add(invokeId);
                // The id is recorded first, then passed on to the base's UnregisterActiveXControl.
                UnregisterActiveXControl(invokeId, unlockDataSet);
            }
        }
    }
}
