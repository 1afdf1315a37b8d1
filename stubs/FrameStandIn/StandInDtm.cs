// Stand-in for the DTM behind a user-interface control (its FDT, DTM-manager, private and CET
// interfaces). It answers from Data/<ProgId>.xml held in memory: no device model, no COM. News for
// the registered control (UpdateUI) is posted to the UI thread, never sent from inside a call; the
// frame's commands (connection, read from device, layout reload) make it send that news.
namespace FrameStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using Interop.dtmMANAGERSatellite_01;
    using Jigfdt.Fdt100;
    using PTKDTMInterfacesLib;
    using SchneiderElectric.Cet.FrameDtm;

    /// <summary>
    /// The stand-in DTM. Data file: root with attribute functionId; a DTMInfo element (the reply
    /// of GetDTMInfo); Item elements (key = GetItem key, a key ending in * matches by prefix; the
    /// reply is the single child element as XML, else the text); optional Parameters with Par
    /// elements for the Par-based protocols; optional Functions with the Function elements that
    /// ExecuteDTMFunction takes. "$(DataDir)" in the file is the data folder's path. An
    /// Upload_Data item is what a read from the device hands the UI.
    /// </summary>
    public partial class StandInDtm : IDtm, IDTMBaseServices, IPrivateActiveXCommunication, IPrivateActiveXRegistration, IDTMCoreFunctionAccess, ICetDtmCore
    {
        #region Item keys

        private const string ReadRequestKey = "ItemKeyCustomDataSendReadRequest::";
        private const string OfflineReadResponseKey = "ItemKeyCustomDataReceiveReadResponse::Offline::";
        private const string DeviceReadResponseKey = "ItemKeyCustomDataReceiveReadResponse::Device::";
        private const string SetValueKey = "SetValue::";
        private const string SetValueOnlineKey = "SetValueOnline::";
        private const string ConfigDataSingleKey = "ItemKeyConfigDataSingle::";
        private const string OfflineDataKey = "ItemKeyOfflineData";
        private const string DataSetKey = "CompleteDataSet";
        private const string WriteResponseKey = "ItemKeyCustomDataReceiveWriteResponse";
        private const string UploadDataKey = "Upload_Data";
        private const string IdentityTag = "TAG_Identity";
        private const int ReasonDtmStatus = 1;
        private const int ReasonViewData = 100;
        private const int ReasonLoadLayout = 130;

        #endregion

        private readonly SynchronizationContext _uiContext;
        private readonly Dictionary<string, IUpdateUI> _controls = new Dictionary<string, IUpdateUI>();
        private readonly string _progId;
        private XElement _data;
        private XElement _applied;

        /// <summary>Loads Data/&lt;progId&gt;.xml and the device description's behaviours; must be created on the UI thread.</summary>
        public StandInDtm(string progId)
        {
            _progId = progId;
            _data = ReadDataFile();
            _uiContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
            Dialog = ShowMessageBox;
            LoadBehaviours();
            _applied = new XElement(_data);
        }

        /// <summary>Raised (posted) when a control asks the frame to close it.</summary>
        public event Action<string> CloseRequested;

        /// <summary>The function id put into the function call document.</summary>
        public string FunctionId
        {
            get { return (string)_data.Attribute("functionId") ?? "0"; }
        }

        /// <summary>
        /// Answers the dialogs: (type, title, message, buttons, default button) → DialogResult as
        /// int. A message box by default; tests replace it.
        /// </summary>
        public Func<int, string, string, int, int, int> Dialog { get; set; }

        /// <summary>The frame, as the CET interfaces hand it to the controls; null without one.</summary>
        public ICetFrame Frame { get; set; }

        public static string DataFile(string progId)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", progId + ".xml");
        }

        #region Frame commands

        /// <summary>Goes online or offline: the DTM info's state changes and goes to the controls (reason 1).</summary>
        public void SetConnection(bool online)
        {
            _data.Element("DTMInfo").SetAttributeValue("state", online ? "Online" : "Configured");
            NotifyUI(ReasonDtmStatus, GetDTMInfo());
        }

        /// <summary>
        /// Reads the device: the data file is read again (the user may have changed its values) for
        /// the item the controls get with reason 100, "Upload_Data" when the data has that item, else
        /// the ViewData of the data set (the item whose key starts with CompleteDataSet, e.g. 002's
        /// CompleteDataSetCustomFunction). The uploaded Pars become the data set's values, unmodified;
        /// the rest of the data set stays as it is.
        /// </summary>
        public void ReadFromDevice()
        {
            XElement read = ReadDataFile();
            XElement dataSet = read.Elements("Item").First(i => ((string)i.Attribute("key")).StartsWith(DataSetKey));
            XElement upload = FindItem(UploadDataKey);
            XElement uploaded = read.Elements("Item").FirstOrDefault(i => (string)i.Attribute("key") == UploadDataKey);
            upload?.ReplaceWith(uploaded);
            foreach (XElement controlData in upload != null ? uploaded.Elements("ViewData").Elements("ControlData") : Enumerable.Empty<XElement>())
            {
                SetControlDataPars((string)controlData.Attribute("tag"), (string)controlData.Attribute("value"), false);
            }

            NotifyUI(ReasonViewData, upload != null ? UploadDataKey : dataSet.Element("ViewData").ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>The DTM has a new layout: the controls reload it (reason 130).</summary>
        public void ReloadLayout()
        {
            NotifyUI(ReasonLoadLayout, null);
        }

        private XElement ReadDataFile()
        {
            return XElement.Parse(File.ReadAllText(DataFile(_progId)).Replace("$(DataDir)", Path.GetDirectoryName(DataFile(_progId))));
        }

        #endregion

        /// <summary>Posts UpdateUI(reason, details) to every registered control on the UI thread.</summary>
        public void NotifyUI(int reason, object details)
        {
            _uiContext.Post(state =>
            {
                foreach (IUpdateUI control in _controls.Values.ToList())
                {
                    control.UpdateUI(reason, details);
                }
            }, null);
        }

        #region IDtm, registration, texts

        public void PrivateDialogEnabled(bool enabled)
        {
            _data.Element("DTMInfo").SetAttributeValue("isPrivateDialogEnabled", enabled ? "true" : "false");
        }

        public string GetDTMInfo()
        {
            return _data.Element("DTMInfo").ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The text of the Item with that key (e.g. UI_TEXT_42); else "##" + key, "no translation".</summary>
        public string GetNLSString(string key)
        {
            XElement item = FindItem(key);
            return item != null ? item.Value : "##" + key;
        }

        public bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet)
        {
            if (control is IUpdateUI updateUi)
            {
                _controls[invokeId] = updateUi;
            }

            return true;
        }

        public void UnregisterActiveXControl(string invokeId, bool unlockDataSet)
        {
            _controls.Remove(invokeId);
        }

        public void CloseRequest(string invokeId)
        {
            _uiContext.Post(state => CloseRequested?.Invoke(invokeId), null);
        }

        public ICetFrame GetCetFrame()
        {
            return Frame;
        }

        public string GetDtmID()
        {
            return _progId;
        }

        #endregion

        #region Items

        public object GetItem(string itemKey)
        {
            // Without an item of its own, the offline data is the complete data set.
            XElement item = FindItem(itemKey) ?? (itemKey == OfflineDataKey ? FindItem(DataSetKey) : null);
            if (item != null)
            {
                return item.HasElements ? item.Elements().First().ToString(SaveOptions.DisableFormatting) : item.Value;
            }

            if (itemKey.StartsWith(OfflineReadResponseKey))
            {
                XElement par = FindPar(itemKey.Substring(OfflineReadResponseKey.Length));
                return par == null ? null : SingleQuoted(par);
            }

            if (itemKey.StartsWith(DeviceReadResponseKey))
            {
                // Escaped Par elements one after the other, e.g. &lt;Par Id='P1' Val='13'/&gt;.
                var ids = itemKey.Substring(DeviceReadResponseKey.Length).Split(new[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                return string.Concat(ids.Select(FindPar).Where(p => p != null)
                    .Select(p => { string s = SingleQuoted(p); return "&lt;" + s.Substring(1, s.Length - 2) + "&gt;"; }));
            }

            if (itemKey.StartsWith(ConfigDataSingleKey))
            {
                return ConfigDataSingle(itemKey.Substring(ConfigDataSingleKey.Length).Split(new[] { "::" }, StringSplitOptions.None));
            }

            if (itemKey.StartsWith(ReadRequestKey))
            {
                // The read is answered later: the control fetches the response on this UpdateUI.
                NotifyUI(ReasonViewData, itemKey);
                return string.Empty;
            }

            Console.Error.WriteLine("StandInDtm: no data for GetItem(\"{0}\")", itemKey);
            return null;
        }

        public bool SetItem(string itemKey, object value)
        {
            string text = Convert.ToString(value);
            switch (itemKey)
            {
                case "ApplyChanges":
                    MarkUnmodified();
                    _applied = new XElement(_data);
                    return true;
                case "CancelChanges":
                    _data = new XElement(_applied);
                    return true;
                case "ExecuteDTMFunction":
                    // "functionId::info": a function listed under Functions in the data keeps its
                    // info as the item named by its id; any other function is refused.
                    Console.WriteLine("StandInDtm: ExecuteDTMFunction {0}", text);
                    string[] call = text.Split(new[] { "::" }, 2, StringSplitOptions.None);
                    return _data.Elements("Functions").Elements("Function").Any(f => (string)f.Attribute("Id") == call[0])
                        && SetItem(call[0], call[1]);
            }

            if (itemKey.StartsWith(SetValueOnlineKey))
            {
                // No device: the written values go to the data; the write response is an item,
                // "false" when a value is not among its Par's AllowedVals (e.g. an unknown command),
                // and such a write is not stored.
                bool allowed = WriteAllowed(text);
                SetItem(WriteResponseKey, allowed ? "true" : "false");
                if (allowed)
                {
                    SetPars(text, false);
                }

                NotifyUI(ReasonViewData, itemKey);
                return true;
            }

            if (itemKey.StartsWith(SetValueKey) && SetPars(text, true))
            {
                return true;
            }

            if (itemKey.StartsWith(SetValueKey) && SetControlDataPars(itemKey.Substring(SetValueKey.Length), text, true))
            {
                RunBehaviours(itemKey.Substring(SetValueKey.Length), text);
                return true;
            }

            XElement item = _data.Elements("Item").FirstOrDefault(i => (string)i.Attribute("key") == itemKey);
            if (item == null)
            {
                item = new XElement("Item", new XAttribute("key", itemKey));
                _data.Add(item);
            }

            item.Value = text;
            return true;
        }

        private XElement FindItem(string itemKey)
        {
            var items = _data.Elements("Item").ToList();
            return items.FirstOrDefault(i => (string)i.Attribute("key") == itemKey)
                ?? items.Where(i => ((string)i.Attribute("key")).EndsWith("*") && itemKey.StartsWith(((string)i.Attribute("key")).TrimEnd('*')))
                        .OrderByDescending(i => ((string)i.Attribute("key")).Length).FirstOrDefault();
        }

        private XElement FindPar(string id)
        {
            return _data.Elements("Parameters").Elements("Par").FirstOrDefault(p => (string)p.Attribute("Id") == id);
        }

        /// <summary>
        /// Copies the attributes of each Par in xml (a Par or a Configuration) onto the stored Par
        /// with its Id; an edit of the data set (not a device write) sets its Modified to 1. A Par
        /// that stands for an attribute of the identity's DeviceInfo (DeviceInfo="SlotNumber") keeps
        /// that attribute in the complete data set in step.
        /// </summary>
        private bool SetPars(string xml, bool modified)
        {
            bool found = false;
            if (!xml.TrimStart().StartsWith("<"))
            {
                return false;
            }

            foreach (XElement par in XDocument.Parse(xml).Root.DescendantsAndSelf("Par"))
            {
                XElement stored = FindPar((string)par.Attribute("Id"));
                if (stored != null)
                {
                    par.Attributes().ToList().ForEach(a => stored.SetAttributeValue(a.Name, a.Value));
                    if (modified)
                    {
                        stored.SetAttributeValue("Modified", "1");
                    }

                    if (stored.Attribute("DeviceInfo") != null)
                    {
                        XElement identity = DataSetControlData(IdentityTag);
                        XElement value = XElement.Parse((string)identity.Attribute("value"));
                        value.Element("DeviceInfo").SetAttributeValue((string)stored.Attribute("DeviceInfo"), (string)stored.Attribute("Val"));
                        identity.SetAttributeValue("value", value.ToString(SaveOptions.DisableFormatting));
                    }

                    found = true;
                }
            }

            return found;
        }

        /// <summary>True when each Par in xml has a Val among the AllowedVals of the stored Par, or that Par lists none.</summary>
        private bool WriteAllowed(string xml)
        {
            return XDocument.Parse(xml).Root.DescendantsAndSelf("Par").All(par =>
            {
                string allowed = (string)FindPar((string)par.Attribute("Id"))?.Attribute("AllowedVals");
                return string.IsNullOrEmpty(allowed) || allowed.Split(',').Contains((string)par.Attribute("Val"));
            });
        }

        /// <summary>
        /// Copies the attributes (e.g. Val; UserLabel, RPI) of each Par in xml onto the Par with its
        /// Id (and ParentID) inside the XML value of every ControlData with that tag; an edit
        /// (modified) sets the Par's Modified to 1 and marks the ControlData modified.
        /// </summary>
        private bool SetControlDataPars(string tag, string xml, bool modified)
        {
            bool found = false;
            if (!xml.TrimStart().StartsWith("<"))
            {
                return false;
            }

            var pars = XDocument.Parse(xml).Root.DescendantsAndSelf("Par").ToList();
            foreach (XElement controlData in _data.Elements("Item").Elements("ViewData").Elements("ControlData")
                .Where(c => (string)c.Attribute("tag") == tag && ((string)c.Attribute("value") ?? "").StartsWith("<")))
            {
                XElement value = XElement.Parse((string)controlData.Attribute("value"));
                foreach (XElement par in pars)
                {
                    XElement stored = FindPar(value, (string)par.Attribute("ParentID"), (string)par.Attribute("Id"));
                    if (stored != null)
                    {
                        par.Attributes().Where(a => a.Name != "Id" && a.Name != "ParentID").ToList().ForEach(a => stored.SetAttributeValue(a.Name, a.Value));
                        if (modified)
                        {
                            stored.SetAttributeValue("Modified", "1");
                            controlData.SetAttributeValue("modified", "true");
                        }

                        found = true;
                    }
                }

                controlData.SetAttributeValue("value", value.ToString(SaveOptions.DisableFormatting));
            }

            return found;
        }

        /// <summary>Applied data is unmodified: Modified 0 on every Par, modified false on every ControlData.</summary>
        private void MarkUnmodified()
        {
            foreach (XElement controlData in _data.Elements("Item").Elements("ViewData").Elements("ControlData"))
            {
                string value = (string)controlData.Attribute("value") ?? "";
                XElement parsed = value.StartsWith("<") ? XElement.Parse(value) : null;
                parsed?.Descendants("Par").Where(p => p.Attribute("Modified") != null).ToList().ForEach(p => p.SetAttributeValue("Modified", "0"));
                controlData.SetAttributeValue("value", parsed?.ToString(SaveOptions.DisableFormatting) ?? value);
                controlData.SetAttributeValue("modified", "false");
            }

            _data.Elements("Parameters").Elements("Par").Where(p => p.Attribute("Modified") != null).ToList().ForEach(p => p.SetAttributeValue("Modified", "0"));
        }

        /// <summary>
        /// Reply to ItemKeyConfigDataSingle::tag::[parentId::]id: view data whose value for the tag
        /// is that one Par, from the tag's value in the complete data set, else from Parameters.
        /// </summary>
        private string ConfigDataSingle(string[] key)
        {
            XElement controlData = DataSetControlData(key[0]);
            string value = (string)controlData?.Attribute("value") ?? "";
            XElement par = (value.StartsWith("<") ? FindPar(XElement.Parse(value), key.Length > 2 ? key[1] : null, key.Last()) : null) ?? FindPar(key.Last());
            if (par == null)
            {
                return null;
            }

            return new XElement("ViewData", new XElement("ControlData", new XAttribute("tag", key[0]),
                new XAttribute("value", "<Configuration Type='Complete'>" + SingleQuoted(par) + "</Configuration>"),
                new XAttribute("modified", (string)par.Attribute("Modified") == "1" ? "true" : "false"))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The ControlData with that tag in the complete data set, or null.</summary>
        private XElement DataSetControlData(string tag)
        {
            return FindItem(DataSetKey)?.Descendants("ControlData").FirstOrDefault(c => (string)c.Attribute("tag") == tag);
        }

        /// <summary>The Par with that Id in a configuration; with a parent id, the member of that STRUCT Par (Par/wrapper/Par).</summary>
        private static XElement FindPar(XElement configuration, string parentId, string id)
        {
            return configuration.Descendants("Par").FirstOrDefault(p => (string)p.Attribute("Id") == id
                && (parentId == null || (string)p.Parent.Parent.Attribute("Id") == parentId));
        }

        private static string SingleQuoted(XElement par)
        {
            return "<Par" + string.Concat(par.Attributes().Select(a => " " + a.Name + "='" + a.Value + "'")) + "/>";
        }

        #endregion

        #region Dialogs

        public void ShowDialog(int messageType, string title, string message)
        {
            Dialog(messageType, title, message, 0, 0);
        }

        public void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result)
        {
            result = Dialog(messageType, title, message, buttons, defaultButton);
        }

        private static int ShowMessageBox(int messageType, string title, string message, int buttons, int defaultButton)
        {
            var icons = new[] { MessageBoxIcon.Information, MessageBoxIcon.Warning, MessageBoxIcon.Question };
            var buttonSets = new[] { MessageBoxButtons.OK, MessageBoxButtons.YesNo, MessageBoxButtons.YesNoCancel };
            var defaults = new[] { MessageBoxDefaultButton.Button1, MessageBoxDefaultButton.Button2, MessageBoxDefaultButton.Button3 };
            return (int)MessageBox.Show(message, title, buttonSets[buttons], icons[messageType], defaults[defaultButton]);
        }

        #endregion
    }
}
