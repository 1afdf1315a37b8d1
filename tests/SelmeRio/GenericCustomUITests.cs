/*
 * Exercises GenericCustomUI end to end. Each test hosts a HelpRecordingUI in a Form and
 * initialises it through IDtmActiveXControl.Init with a RecordingDtm wrapping a StandInDtm. Tests
 * then drive it through the DTM's NotifyUI, button clicks and the UserFunctionView API.
 * RecordingDtm logs SetItem, CloseRequest and Unregister calls plus every GetItem key, and
 * FakeScreen logs what the UI pushes to the hosted screen, so assertions check what crossed each
 * boundary. Tests call Pump before asserting on effects that need queued window messages to run,
 * and xUnit builds a fresh instance per test, so each test gets its own form and invoke id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomScreenInterface;
using FrameStandIn;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using PTKDTMInterfacesLib;
using SelmeRio;
using SelmeRio.Common;
using SelmeRio.views;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Xunit;

namespace DtmUi.Tests.SelmeRio
{
    /// <summary>Custom screen that FunctionInformation names in these tests; records what 002 hands it.</summary>
    public class FakeScreen : UserControl, ICustomScreen
    {
        /// <summary>
        /// Every payload passed to SetDataToCustomScreen, in arrival order; tests use Single() or
        /// emptiness to prove exactly one delivery or none.
        /// </summary>
        public readonly List<object> Data = new List<object>();
        /// <summary>
        /// Connection flags in arrival order; tests read Last() to get the most recent state.
        /// </summary>
        public readonly List<bool> Connection = new List<bool>();

        public IUserFunction UserFunction { get; set; }

        /// <summary>
        /// Always null.
        /// </summary>
        public object GlobaldataProvider { get { return null; } }

        public void SetDataToCustomScreen(object data) { Data.Add(data); }

        public void ConnectionStatusChanged(bool isConnected) { Connection.Add(isConnected); }
    }

    /// <summary>SelmeRio.GenericCustomUI initialised as the frame initialises it, with the stand-in DTM.</summary>
    public class GenericCustomUITests : IDisposable
    {
        /// <summary>
        /// Function-call XML template whose {0} is filled with the DTM's FunctionId in the
        /// constructor.
        /// </summary>
        private const string FunctionCall = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fct=\"x-schema:DTMFunctionsSchema.xml\"><FunctionCall fct:functionId=\"{0}\"/></FDT>";
        private readonly RecordingDtm _dtm = new RecordingDtm();
        private readonly Form _form = new Form { Width = 1000, Height = 700 };
        private readonly HelpRecordingUI _ui = new HelpRecordingUI { Dock = DockStyle.Fill };
        /// <summary>
        /// A fresh id per test; the expected CloseRequest and Unregister records are built from it.
        /// </summary>
        private readonly string _invokeId = Guid.NewGuid().ToString();

        /// <summary>
        /// The FunctionInformation item is set before Init, so it is already present when the UI
        /// initialises.
        /// </summary>
        public GenericCustomUITests()
        {
            // The stand-in data name 001's screen; here FunctionInformation names FakeScreen in this assembly.
            _dtm.Inner.SetItem("FunctionInformation::4711", string.Format("<Assembly path=\"{0}\" class=\"{1}\"/>", typeof(FakeScreen).Assembly.Location, typeof(FakeScreen).FullName));
            _form.Controls.Add(_ui);
            // Init must return true, so a failed initialisation fails every test at construction.
            Assert.True(((IDtmActiveXControl)_ui).Init(_invokeId, string.Format(FunctionCall, _dtm.Inner.FunctionId), _dtm));
            _form.Show();
            // Show creates the window handles, and one DoEvents pass runs the messages queued by
            // showing.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Disposing the form also disposes its child controls, including _ui.
            _form.Dispose();
        }

        /// <summary>
        /// Single throws on zero or several matches, so reading this property also asserts that
        /// exactly one screen is hosted.
        /// </summary>
        private FakeScreen Screen { get { return All<FakeScreen>(_ui).Single(); } }

        private UserFunctionView View { get { return All<UserFunctionView>(_ui).Single(); } }

        private static IEnumerable<T> All<T>(Control root) where T : Control
        {
            // Pre-order depth-first search: each child yields itself if it is a T, then its
            // descendants; the root itself is never included.
            return root.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(All<T>(c)));
        }

        private static void Pump()
        {
            // A fixed five passes; work that is re-queued more than five rounds deep would not be
            // seen by the assertions.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        private static List<IParameter> Pars(params string[] idValues)
        {
            // "P_Unit_ID=t" gives ParameterID "P_Unit_ID" and value "t"; text after a second '='
            // is dropped, and an entry without '=' throws.
            return idValues.Select(s => (IParameter)new Parameter { ParameterID = s.Split('=')[0], ParameterCurrentValue = s.Split('=')[1] }).ToList();
        }

        private string Value(string id)
        {
            List<IParameter> values;
            // Reads the view's current value synchronously, without pumping, and asserts that
            // exactly one parameter comes back.
            View.GetParameters(new List<string> { id }, out values);
            return values.Single().ParameterCurrentValue;
        }

        [Fact]
        public void HeaderShowsProductFamilyVersionAndTheTwoIdentityImages()
        {
            var area = All<SIdentificationArea>(_ui).Single();
            var labels = All<Label>(area).Select(l => l.Text).ToList();
            // Backslashes are normalised so the EndsWith checks hold whichever path separator
            // ImageLocation uses.
            var images = All<PictureBox>(area).Select(p => p.ImageLocation.Replace('\\', '/')).ToList();

            // Subset lets the header carry other labels besides these three.
            Assert.Subset(new HashSet<string>(labels), new HashSet<string> { "Weighing module", "Load cell weighing", "1.0" });
            Assert.Contains(images, p => p.EndsWith("/Data/SelmeRio.Device.png"));
            Assert.Contains(images, p => p.EndsWith("/Data/SelmeRio.Logo.png"));
        }

        [Fact]
        public void TheHeaderFollowsTheIdentityWithOneHandler()
        {
            // Reads the private field by reflection; one invocation-list entry shows the handler
            // was subscribed once, not once per initialisation step. A null field would throw here
            // and fail the test.
            var notify = (Delegate)typeof(GenericCustomUI).GetField("NotifyIdentificationArea", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_ui);

            Assert.Single(notify.GetInvocationList());
        }

        [Fact]
        public void StatusBarFollowsTheDtmInfoAndTheCustomScreenHearsOfTheConnection()
        {
            var statusTexts = new Func<List<string>>(() => All<Label>(All<PTKStatusArea>(_ui).Single()).Select(l => l.Text).ToList());
            // The state is Connected before any DTMInfo notification arrives.
            Assert.Equal(ConnectionState.Connected, _ui.ViewModel.StatusArea.ConnectionState);

            _dtm.Inner.NotifyUI(1, "<DTMInfo state=\"Configured\" isCommunicating=\"false\"/>");
            Pump();

            Assert.Equal(ConnectionState.Disconnected, _ui.ViewModel.StatusArea.ConnectionState);
            Assert.Contains("Disconnected", statusTexts());
            Assert.False(Screen.Connection.Last());

            // The second notification has no isCommunicating attribute, and the state goes back to
            // Connected.
            _dtm.Inner.NotifyUI(1, "<DTMInfo state=\"Online\"/>");
            Pump();

            Assert.Contains("Connected", statusTexts());
            Assert.True(Screen.Connection.Last());
        }

        [Fact]
        public void OkCancelApplySendApplyOrCancelAndOkCancelAskTheFrameToClose()
        {
            // ToDictionary throws if two buttons share a caption.
            var buttons = All<ActionAreaButton>(_ui).ToDictionary(b => b.Text);
            int closes = 0;
            _dtm.Inner.CloseRequested += id => closes++;

            buttons["Apply"].PerformClick();
            buttons["Cancel"].PerformClick();
            buttons["OK"].PerformClick();
            Pump();

            // Apply sends ApplyChanges, Cancel sends CancelChanges and then a close request, and
            // OK sends ApplyChanges and then a close request. The filter drops other recorded
            // calls.
            Assert.Equal(new[] { "SetItem ApplyChanges", "SetItem CancelChanges", "CloseRequest " + _invokeId, "SetItem ApplyChanges", "CloseRequest " + _invokeId },
                _dtm.Calls.Where(c => c.StartsWith("SetItem ") || c.StartsWith("CloseRequest")).ToArray());
            // Counts CloseRequested raised by Inner, which confirms RecordingDtm forwards the
            // close request.
            Assert.Equal(2, closes);
        }

        [Fact]
        public void UserFunctionViewHostsTheScreenNamedByFunctionInformationAndLoadsTheDataSet()
        {
            Assert.Same(View, Screen.UserFunction);
            Assert.Equal("CalibrationControlLib.dll", View.ViewModelElement.AssemblyPath);
        }

        [Fact]
        public void ReadsReachTheDtmAndTheDeviceReplyComesToTheScreenThroughUpdateUi()
        {
            List<IParameter> cached, read;
            // GetParameters answers at once from the cached data set, with labels included.
            View.GetParameters(new List<string> { "P_Fact_ID", "P_Unit_ID" }, out cached);
            // ReadParameters returns an empty list; the device values reach the screen later
            // through SetDataToCustomScreen.
            View.ReadParameters(new List<string> { "P_Unit_ID", "P_MaxCapacity_ID" }, out read);
            // Nothing is delivered before the pump, which proves the read reply is not
            // synchronous.
            Assert.Empty(Screen.Data);
            Pump();

            Assert.Equal(new[] { "1.0/Factor", "kg/Unit" }, cached.Select(p => p.ParameterCurrentValue + "/" + p.ParameterLabel));
            Assert.Empty(read);
            var reply = Assert.IsType<List<IParameter>>(Screen.Data.Single());
            Assert.Equal(new[] { "P_Unit_ID=kg", "P_MaxCapacity_ID=1000" }, reply.Select(p => p.ParameterID + "=" + p.ParameterCurrentValue));
        }

        [Fact]
        public void WritesAndDtmFunctionsReachTheDtmAndTheWriteReplyComesToTheScreen()
        {
            // SetParameters updates the cached value immediately and records an ApplyChanges call.
            Assert.True(View.SetParameters(Pars("P_Command_ID=3")));
            Assert.Equal("3", Value("P_Command_ID"));
            Assert.Contains("SetItem ApplyChanges", _dtm.Calls);

            Assert.True(View.WriteParameters(Pars("P_Unit_ID=t", "P_ScaleInterval_ID=2")));
            Pump();
            // The write reply reaches the screen as the string "true".
            Assert.Equal("true", Screen.Data.Single());
            Assert.Equal("t", Value("P_Unit_ID"));
            Assert.Equal("2", Value("P_ScaleInterval_ID"));

            Assert.True(View.ExecuteDTMFunction("Tare", "1"));
            // The record has the form "SetItem <key> <value>", so the function name and argument
            // both appear in the last call.
            Assert.Equal("SetItem ExecuteDTMFunction Tare::1", _dtm.Calls.Last());
        }

        [Fact]
        public void ConfirmationDialogAnswerComesBackThroughOut()
        {
            // Returns 6 only when these exact integers and message arrive, and -1 otherwise. An
            // answer of 6 therefore shows the enums were mapped to those values and the result
            // passed back through out.
            _dtm.Inner.Dialog = (type, title, message, buttons, defaultButton) => type == 2 && buttons == 1 && message == "Sure?" ? 6 : -1;
            int answer;

            View.ShowConfirmationDialog(PrivateDialogMessageType.Quest, "Calibration", "Sure?", PrivateDialogMessageButtons.YesNo, PrivateDialogMessageDefault.Button2, out answer);

            Assert.Equal(6, answer);
        }

        [Fact]
        public void HelpAsksTheDtmForTheFrameAndShowsTheTopicOfTheViewFromTheHelpFolder()
        {
            // Cleared because construction already recorded GetItem keys.
            _dtm.Asked.Clear();

            _ui.ViewModel.ActionArea.InvokeHelpActivated();

            Assert.Equal(new[] { "IsRunningInsideUnity" }, _dtm.Asked);
            // The path is the assembly location joined unnormalised with "/../Help/...", and the
            // topic comes from the current view.
            Assert.Equal(new[] { typeof(GenericCustomUI).Assembly.Location + "/../Help/SelmeRio.chm::Calibration.htm" }, _ui.Help);
        }

        [Fact]
        public void LayoutReloadRebuildsTheViewsAndKeepsTheCurrentView()
        {
            var area = _ui.ViewModel.ApplicationArea;

            // After this notification the application area is a new object, yet the current view
            // id is still "0".
            _dtm.Inner.NotifyUI(130, null);
            Pump();

            Assert.NotSame(area, _ui.ViewModel.ApplicationArea);
            Assert.Equal("0", _ui.ViewModel.ApplicationArea.CurrentViewId);
        }

        [Fact]
        public void AViewWithoutItsCustomScreenTakesRepliesAndConnectionChanges()
        {
            // Trace output is captured so that exceptions logged during the test can be checked
            // for.
            var log = new System.IO.StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(log);
            var dtm = new StandInDtm("SelmeRio.GenericCustomUI");
            // FunctionInformation names a class for which no FakeScreen is ever created, as the
            // assertion below confirms.
            dtm.SetItem("FunctionInformation::4711", string.Format("<Assembly path=\"{0}\" class=\"DtmUi.Tests.SelmeRio.NoScreen\"/>", typeof(FakeScreen).Assembly.Location));
            System.Diagnostics.Trace.Listeners.Add(listener);
            using (var form = new Form())
            {
                // A plain GenericCustomUI on an unwrapped StandInDtm, so no calls are recorded
                // here.
                var ui = new GenericCustomUI { Dock = DockStyle.Fill };
                form.Controls.Add(ui);
                Assert.True(((IDtmActiveXControl)ui).Init(Guid.NewGuid().ToString(), string.Format(FunctionCall, dtm.FunctionId), dtm));
                form.Show();

                // A read reply and a connection change are sent while the view has no custom
                // screen.
                dtm.NotifyUI(100, "ItemKeyCustomDataSendReadRequest::Device::P_Unit_ID");
                dtm.NotifyUI(1, "<DTMInfo state=\"Configured\" isCommunicating=\"false\"/>");
                Pump();

                Assert.Empty(All<FakeScreen>(ui));
                Assert.Equal(ConnectionState.Disconnected, ui.ViewModel.StatusArea.ConnectionState);
            }
            System.Diagnostics.Trace.Listeners.Remove(listener);

            // Neither delivery may have logged a NullReferenceException.
            Assert.DoesNotContain("NullReferenceException", log.ToString());
        }

        [Fact]
        public void ClosingReleasesAndUnregisters()
        {
            // Captured before release so the same instance can be checked afterwards.
            var screen = Screen;
            Assert.True(_ui.CheckPreparedtoRelease());

            Assert.True(((IDtmActiveXControl)_ui).PrepareToRelease());
            // A reply sent after release must not reach the screen.
            _dtm.Inner.NotifyUI(100, "ItemKeyCustomDataSendReadRequest::Device::P_Unit_ID");
            Pump();

            Assert.Null(_ui.ViewModel);
            // Unregistering with the invoke id is the last recorded DTM call.
            Assert.Equal("Unregister " + _invokeId, _dtm.Calls.Last());
            Assert.Empty(screen.Data);
        }

        /// <summary>002's control with the help viewer replaced by a record of the file and topic it is to show.</summary>
        private sealed class HelpRecordingUI : GenericCustomUI
        {
            public readonly List<string> Help = new List<string>();

            /// <summary>
            /// Records "file::topic" instead of opening a viewer.
            /// </summary>
            protected override void ShowHelp(string helpFile, string topic) { Help.Add(helpFile + "::" + topic); }
        }

        /// <summary>The stand-in DTM, with the calls that leave something at the DTM and the items asked for recorded.</summary>
        private sealed class RecordingDtm : IDtm, IDTMBaseServices, IPrivateActiveXCommunication, IPrivateActiveXRegistration, IDTMCoreFunctionAccess
        {
            public readonly StandInDtm Inner = new StandInDtm("SelmeRio.GenericCustomUI");
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Keys passed to GetItem, kept apart from Calls so that reads do not disturb the call
            /// sequences tests compare.
            /// </summary>
            public readonly List<string> Asked = new List<string>();

            public void PrivateDialogEnabled(bool enabled) { Inner.PrivateDialogEnabled(enabled); }
            public object GetItem(string itemKey) { Asked.Add(itemKey); return Inner.GetItem(itemKey); }
            /// <summary>
            /// A null or empty value concatenates as nothing, and Trim then removes the trailing
            /// space, giving "SetItem ApplyChanges".
            /// </summary>
            public bool SetItem(string itemKey, object value) { Calls.Add(("SetItem " + itemKey + " " + value).Trim()); return Inner.SetItem(itemKey, value); }
            /// <summary>
            /// This and the remaining members forward to Inner without recording, except where
            /// Calls is appended.
            /// </summary>
            public string GetDTMInfo() { return Inner.GetDTMInfo(); }
            public string GetNLSString(string key) { return Inner.GetNLSString(key); }
            public bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet) { return Inner.RegisterActiveXControl(progId, invokeId, control, lockDataSet); }
            public void UnregisterActiveXControl(string invokeId, bool unlockDataSet) { Calls.Add("Unregister " + invokeId); Inner.UnregisterActiveXControl(invokeId, unlockDataSet); }
            public void CloseRequest(string invokeId) { Calls.Add("CloseRequest " + invokeId); Inner.CloseRequest(invokeId); }
            public void ShowDialog(int messageType, string title, string message) { Inner.ShowDialog(messageType, title, message); }
            public void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result) { Inner.ShowConfirmationDialog(messageType, title, message, buttons, defaultButton, out result); }
        }
    }
}
