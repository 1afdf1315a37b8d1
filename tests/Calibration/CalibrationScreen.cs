using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FrameStandIn;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using PTKDTMInterfacesLib;
using SelmeRio;

namespace DtmUi.Tests.Calibration
{
    /// <summary>
    /// SelmeRio.GenericCustomUI initialised as the frame does it, with the stand-in DTM and its data
    /// file, so that 002 loads the calibration screen from CustomFunction/. Finds the screen's
    /// controls by name or text, clicks and pumps the posted calls, answers the dialogs (OK; the
    /// server-save question with SaveAnswer) and records them and the commands and reads sent.
    /// </summary>
    internal sealed class CalibrationScreen : IDisposable
    {
        public const int Yes = 6;
        private const string ReadRequest = "ItemKeyCustomDataSendReadRequest::Device::";
        public readonly StandInDtm Dtm = new StandInDtm("SelmeRio.GenericCustomUI");
        public readonly List<string> Commands = new List<string>();
        public readonly List<string> Reads = new List<string>();
        public readonly List<string> Dialogs = new List<string>();
        public int SaveAnswer = 7;
        public int Closes;
        private readonly Form form = new Form { Width = 1000, Height = 780 };
        private readonly GenericCustomUI ui = new GenericCustomUI { Dock = DockStyle.Fill };

        /// <param name="device">"Id=Val" values the device holds before the screen is opened</param>
        public CalibrationScreen(params string[] device)
        {
            Array.ForEach(device, Device);
            Dtm.Dialog = (type, title, message, buttons, defaultButton) => { Dialogs.Add(title + ": " + message); return buttons == 1 ? SaveAnswer : 1; };
            Dtm.CloseRequested += id => Closes++;
            form.Controls.Add(ui);
            ((IDtmActiveXControl)ui).Init(Guid.NewGuid().ToString(), "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fct=\"x-schema:DTMFunctionsSchema.xml\"><FunctionCall fct:functionId=\"4711\"/></FDT>", new Recorder(this));
            form.Show();
            Pump();
        }

        public Control Screen
        {
            get { return All<Control>(ui).Single(c => c.GetType().FullName == "CalibrationControlLib.ParentCalibrationControl"); }
        }

        /// <summary>The list of steps in the procedure panel.</summary>
        public string[] Steps
        {
            get { return All<ListBox>(Screen).Single().Items.Cast<string>().ToArray(); }
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>Sets a value in the device (no notification), e.g. the measured factor.</summary>
        public void Device(string idValue)
        {
            Dtm.SetItem("SetValue::TAG_USERFUNCTION", new XElement("Par", new XAttribute("Id", idValue.Split('=')[0]), new XAttribute("Val", idValue.Split('=')[1])).ToString());
        }

        public string DeviceValue(string id)
        {
            return (string)XElement.Parse((string)Dtm.GetItem("ItemKeyCustomDataReceiveReadResponse::Offline::" + id)).Attribute("Val");
        }

        /// <summary>A navigation button by name: startButton, applyButton, homeButton, cancelButton, transferButton.</summary>
        public Button Button(string name)
        {
            return All<Button>(Screen).Single(b => b.Name == name);
        }

        /// <summary>The text, enabled state and visibility of the Start and Apply slots, e.g. "Start+ Next-".</summary>
        public string Slots
        {
            get { return string.Join(" ", new[] { "startButton", "applyButton" }.Select(n => Button(n)).Select(b => b.Visible ? b.Text + (b.Enabled ? "+" : "-") : "")); }
        }

        public void Click(string name)
        {
            Button(name).PerformClick();
            Pump();
        }

        public void Choose(string calibrationType)
        {
            All<RadioButton>(Screen).Single(r => r.Text == calibrationType).Checked = true;
        }

        /// <summary>The control after the label with that text (fields are added after their labels).</summary>
        public T Field<T>(string label) where T : Control
        {
            Control labelControl = All<Label>(Screen).Single(l => l.Text == label);
            return (T)labelControl.Parent.Controls[labelControl.Parent.Controls.IndexOf(labelControl) + 1];
        }

        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            return root.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(All<T>(c)));
        }

        public static void Pump()
        {
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>The stand-in DTM, recording the commands written and the device reads requested.</summary>
        private sealed class Recorder : IDtm, IDTMBaseServices, IPrivateActiveXCommunication, IPrivateActiveXRegistration, IDTMCoreFunctionAccess
        {
            private readonly CalibrationScreen s;

            public Recorder(CalibrationScreen screen) { s = screen; }

            public object GetItem(string itemKey)
            {
                if (itemKey.StartsWith(ReadRequest)) s.Reads.Add(itemKey.Substring(ReadRequest.Length));
                return s.Dtm.GetItem(itemKey);
            }

            public bool SetItem(string itemKey, object value)
            {
                var command = itemKey.StartsWith("SetValueOnline::") ? XElement.Parse((string)value).Elements().FirstOrDefault(p => (string)p.Attribute("Id") == "P_Command_ID") : null;
                if (command != null) s.Commands.Add((string)command.Attribute("Val"));
                return s.Dtm.SetItem(itemKey, value);
            }

            public void PrivateDialogEnabled(bool enabled) { s.Dtm.PrivateDialogEnabled(enabled); }
            public string GetDTMInfo() { return s.Dtm.GetDTMInfo(); }
            public string GetNLSString(string key) { return s.Dtm.GetNLSString(key); }
            public bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet) { return s.Dtm.RegisterActiveXControl(progId, invokeId, control, lockDataSet); }
            public void UnregisterActiveXControl(string invokeId, bool unlockDataSet) { s.Dtm.UnregisterActiveXControl(invokeId, unlockDataSet); }
            public void CloseRequest(string invokeId) { s.Dtm.CloseRequest(invokeId); }
            public void ShowDialog(int messageType, string title, string message) { s.Dtm.ShowDialog(messageType, title, message); }
            public void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result) { s.Dtm.ShowConfirmationDialog(messageType, title, message, buttons, defaultButton, out result); }
        }
    }
}
