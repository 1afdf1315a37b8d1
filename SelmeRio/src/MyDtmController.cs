namespace SelmeRio
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using CustomScreenInterface;
    using Exceptions;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls.Rendering;
    using SydaRio.DtmManager.DtmUi.WinFormsControls.Rendering.ApplicationAreaView;
    using System.Runtime.CompilerServices;
    #endregion

    /// <summary>
    /// Manages communication between UI (view) and DTM (model)
    /// </summary>
    public class MyDtmController : DtmIntegration.DtmController
    {

        /// <summary>
        /// Communication request
        /// </summary>
        public event EventHandler CommunicationCompleted;
        /// <summary>
        /// Gets or sets the assembly to load.
        /// </summary>
        /// <value>
        /// The assembly to be loaded.
        /// </value>
        public string AssemblytoLoad { get; set; }

        /// <summary>
        /// Gets or sets the name of the class.
        /// </summary>
        /// <value>
        /// The name of the class containing the methods.
        /// </value>
        public string ClassNameInfo { get; set; }

        /// <summary>
        /// Gets or sets the function identifier.
        /// </summary>
        /// <value>
        /// The function identifier.
        /// </value>
        public string FunctionID { get; set; }

        
        /// <summary>
        /// DTM item key used to query whether the UI runs inside Unity
        /// </summary>
        protected const string ITEM_KEY_IS_UNITY = "IsRunningInsideUnity";

        /// <summary>
        /// Value passed for UpdateUi() method call reason, when it is supposed to load the whole layout XML and create the ui
        /// </summary>
        private const int UpdateReasonLoadLayout = 130;

        /// <summary>
        /// Value passed for UpdateUi() method call reason, when it is supposed to read single parameter
        /// </summary>
        private const int UpdateReasonUpdateViewData = 100;

        /// <summary>
        /// This belongs to 'SetValue::' itemkey.
        /// </summary>
        private const string ItemKeySetValue = "SetValue::";

        /// <summary>
        /// The item key to read the parameter values from JIG
        /// </summary>
        protected const string ITEMKEY_CUSTOM_DATA_READ_REQUEST = "ItemKeyCustomDataSendReadRequest";

        /// <summary>
        /// The item key to receive the response of a read request
        /// </summary>
        protected const string ITEMKEY_CUSTOM_DATA_READ_RESPONSE = "ItemKeyCustomDataReceiveReadResponse";

        /// <summary>
        /// The item key to write the parameter values to JIG
        /// </summary>
        protected const string ITEMKEY_CUSTOM_DATA_WRITE_REQUEST = "ItemKeyCustomDataSendWriteRequest";

        /// <summary>
        /// The item key to receive the response of a write request
        /// </summary>
        protected const string ITEMKEY_CUSTOM_DATA_WRITE_RESPONSE = "ItemKeyCustomDataReceiveWriteResponse";

        /// <summary>
        /// The read request from device
        /// </summary>
        protected const string UPDATE_SOURCE_DEVICE = "Device";

        /// <summary>
        /// Value passed for from DTM for offline reading
        /// </summary>
        protected const string UPDATE_SOURCE_OFFLINE = "Offline";


        /// <summary>
        /// The item key to execute function
        /// </summary>
        protected const string ITEMKEY_EXECUTE_FUNCTION = "ExecuteDTMFunction";

        /// <summary>
        /// Set by callers through SetScreenUnloadStatus; this class only stores and returns the
        /// flag and never reads it itself.
        /// </summary>
        bool screenUnloaded = false;
        public bool GetScreenUnloadStatus()
        {
            return screenUnloaded;
        }

        public void SetScreenUnloadStatus(bool key)
        {
            screenUnloaded = key;
        }

        /// <summary>
        /// Holds the most recently constructed controller, so GetRootController returns whichever
        /// instance was created last, not necessarily the one serving the current screen.
        /// </summary>
        private static MyDtmController dtmController;

        /// <summary>
        /// The invoke id is kept so CancelChanges and OnOk can pass it to CloseRequest when asking
        /// the host to close this screen.
        /// </summary>
        public MyDtmController(Jigfdt.Fdt100.IDtm dtm, DtmUiViewModel viewModel, DtmIntegration.Mapping.ViewModelMapper viewModelMapper, DtmIntegration.TextResources textResources, string invokeId)
            : base(dtm, viewModel, viewModelMapper, textResources)
        {
            this.InvokeId = invokeId;
            dtmController = this;
        }

        public string InvokeId { get; private set; }

        internal static MyDtmController GetRootController()
        {
            return dtmController;
             
        }

        /// <summary>
        /// Writes all data set in UI to DTM
        /// </summary>
        public void ApplyChanges()
        {
            // Apply must be sent before the data set is read back, otherwise the refresh would
            // show the values from before the apply.
            this.SetItemToDtm(ItemkeyApply, string.Empty);
            this.UpdateUi(new FdtActiveX.UpdateUiArgs(UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(ItemkeyDataSet)));
        }

        /// <summary>
        /// Discards UI changes
        /// </summary>
        public void CancelChanges()
        {
            // Cancel is sent even when the DTM does not expose IDTMBaseServices; only the close
            // request depends on that interface.
            SetItemToDtm(ItemkeyCancel, string.Empty);
            var dtmBaseServices = this.Dtm as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
            if (!ReferenceEquals(null, dtmBaseServices))
            {
                try
                {
                    // A failing close request is logged and swallowed, so cancelling never throws
                    // to the UI.
                    dtmBaseServices.CloseRequest(this.InvokeId);
                }
                catch (Exception ex)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.CancelChanges", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same as CancelChanges but applies instead of discarding; a failed close request is
        /// logged and the screen stays open.
        /// </summary>
        public void OnOk()
        {
            this.SetItemToDtm(ItemkeyApply, string.Empty);
            var dtmBaseServices = this.Dtm as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
            if (!ReferenceEquals(null, dtmBaseServices))
            {
                try
                {
                    dtmBaseServices.CloseRequest(this.InvokeId);
                }
                catch (Exception ex)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.OnOk", ex.ToString());
                }
            }
        }

        protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            // Invalid input is never written to the DTM, so the UI keeps showing the rejected
            // entry until the user corrects it.
            if (parameterControlViewModel.Valid)
            {
                // Item key is "SetValue::" followed by the control tag, e.g. tag "TAG_PTK" gives
                // "SetValue::TAG_PTK".
                var itemKey = string.Format("{0}{1}", ItemKeySetValue, parameterControlViewModel.Tag);
                this.SetItemToDtm(itemKey, parameterControlViewModel.ConvertValueToString());
                this.UpdateUi(new FdtActiveX.UpdateUiArgs(UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(ItemkeyDataSet)));
            }
        }

        /// <summary>
        /// reads viewdata from FDT
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override bool OnUpdateUi(FdtActiveX.UpdateUiArgs args)
        {
            // The base handles its own reasons first; only when it declines does this method look
            // at custom-data traffic.
            if (base.OnUpdateUi(args))
            {
                return true;
            }

            // Every reason other than UpdateReasonUpdateViewData is reported as handled; reason
            // UpdateReasonLoadLayout reloads the layout first.
            if (args.Reason == UpdateReasonUpdateViewData)
            {
                // Details is cast with "as", so a non-string Details makes Contains throw; callers
                // send strings for this reason.
                if (args.Details != null && (args.Details as string).Contains(ITEMKEY_CUSTOM_DATA_READ_REQUEST))
                {
                    var itemKey = args.Details as string;
                    // The response is fetched under the same key with the request prefix swapped,
                    // e.g. "ItemKeyCustomDataSendReadRequest::Device::P1" becomes
                    // "ItemKeyCustomDataReceiveReadResponse::Device::P1".
                    itemKey = itemKey.Replace(ITEMKEY_CUSTOM_DATA_READ_REQUEST, ITEMKEY_CUSTOM_DATA_READ_RESPONSE);
                    var result = this.GetItemFromDtm<string>(itemKey);
                    var readResult = CreateReadResponseForCustomUI(result);

                    if (this.CommunicationCompleted != null)
                    {
                        // The event sender carries the result list rather than this controller;
                        // subscribers must cast it back.
                        this.CommunicationCompleted(readResult, null);
                    }

                    return true;
                }
                else if (args.Details != null && (args.Details as string).Contains("SetValueOnline::"))
                {
                    // Write responses are read from a single fixed key, regardless of which value
                    // was written.
                    var result = this.GetItemFromDtm<string>(ITEMKEY_CUSTOM_DATA_WRITE_RESPONSE);

                    if (this.CommunicationCompleted != null)
                    {
                        // Subscribers receive the raw response string here, not a list as for
                        // reads.
                        this.CommunicationCompleted(result, null);
                    }

                    return true;
                }

                else
                {
                    if (args.Details != null && args.Details is string)
                    {
                        this.UpdateViewData(args.Details.ToString());
                    }
                }

                // False lets the caller fall back to the generic update handling.
                return false;       // generic layout shall pass rest of the update ui calls to old implementation
            }
            else
            {
                // after this update, select the view the user had opened before
                if (args.Reason == UpdateReasonLoadLayout)
                {
                    var currentViewId = this.ViewModel.ApplicationArea.CurrentViewId;
                    this.GetLayoutFromDtm();
                    this.RestoreView(currentViewId);
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Extracts the tags' data and returns
        /// a list of those string which can be read and constructed to
        /// generate the device parameter object For Asset Managemnet Application
        /// </summary>
        /// <param name="result">device buffer string</param>
        /// <returns>Array of device buffer string</returns>
        private static List<string> CreateReadResponseForCustomUI(string result)
        {
            List<string> returnval = new List<string>();

            if (string.IsNullOrEmpty(result))
            {
                return returnval;
            }

            int oldindex = 0;

            while (true)
            {
                // Each search starts at the previous "&gt;", so tags are collected left to right
                // without rereading any.
                var index = result.IndexOf("&lt;", oldindex);
                if (index == -1)
                    break;
                var sb = new System.Text.StringBuilder();
                sb.Append("<");
                var indexOfPar = result.IndexOf("Par", index);
                var lastIndex = result.IndexOf("&gt;", index);
                // Everything between "&lt;" and "Par" is dropped; if either "Par" or "&gt;" is
                // missing after a "&lt;", Substring throws.
                sb.Append(result.Substring(indexOfPar, lastIndex - indexOfPar));
                sb.Append(">");

                oldindex = lastIndex;
                returnval.Add(sb.ToString());
            }
            return returnval;
        }

        /// <summary>
        /// Runs after the layout is reloaded, when view ids may have changed.
        /// </summary>
        private void RestoreView(string currentViewId)
        {
            // restore the current screen, if possible
            bool viewFound = false;
            foreach (var appView in this.ViewModel.ApplicationArea.ApplicationViews)
            {
                if (appView.ApplicationViewId == currentViewId)
                {
                    this.ViewModel.ApplicationArea.CurrentViewId = currentViewId;
                    viewFound = true;
                    break;
                }
            }

            // the view might not exist anymore --> go to first node
            if (!viewFound && this.ViewModel.Navigation.RootElements.Count > 0)
            {
                var rootNode = this.ViewModel.Navigation.RootElements[0];
                if (!ReferenceEquals(null, rootNode))
                {
                    rootNode.Activate();
                }
            }
        }
      
        /// <summary>
        /// Reads cached offline values one key per id, e.g. id "P1" uses
        /// "ItemKeyCustomDataReceiveReadResponse::Offline::P1"; null ids are skipped, so the result
        /// can be shorter than the input.
        /// </summary>
        public List<string> GetRequestedParameterValues(List<string> parameterIDs)
        {
           
            var response = new List<string>();

            foreach (var parameterID in parameterIDs)
            {
                if (parameterID != null)
                {
                    var itemKey = new StringBuilder();
                    itemKey.Append(ITEMKEY_CUSTOM_DATA_READ_RESPONSE);
                    itemKey.Append("::");
                    itemKey.Append(UPDATE_SOURCE_OFFLINE);
                    itemKey.Append("::");
                    itemKey.Append(parameterID);
                    response.Add(this.GetItemFromDtm<string>(itemKey.ToString()));
                }
            }

            return response;
        }

        /// <summary>
        /// Only triggers the device read with one combined key such as
        /// "...SendReadRequest::Device::P1::P2"; the values arrive later through OnUpdateUi and
        /// CommunicationCompleted, so the returned list is always empty.
        /// </summary>
        public List<string> ReadRequestedParameterValuesFromDevice(List<string> parameterIDs)
        {
            var returnResponse = new List<string>();

            var itemKey = new StringBuilder();
            itemKey.Append(ITEMKEY_CUSTOM_DATA_READ_REQUEST);
            itemKey.Append("::");
            itemKey.Append(UPDATE_SOURCE_DEVICE);

            foreach (var parameterID in parameterIDs)
            {
                if (parameterID != null)
                {
                    itemKey.Append("::");
                    itemKey.Append(parameterID);
                }
            }
         
            this.GetItemFromDtm<string>(itemKey.ToString());

            

            return returnResponse;
        }

        /// <summary>
        /// Always writes to the "SetValue::TAG_USERFUNCTION" key, whatever screen is open.
        /// </summary>
        public void SetItemToDTM(string buffer)
        {
            // This hard-coding {TAG_USERFUNCTION} has to be done as the Identifier of UserFunctionView seems not to be working.
           
            string itemKey = string.Format("{0}{1}", ItemKeySetValue, "TAG_USERFUNCTION");
            this.SetItemToDtm(itemKey, buffer);
        }

        /// <summary>
        /// Returns false instead of throwing when the DTM lacks IDTMBaseServices or SetItem fails;
        /// only a null value throws.
        /// </summary>
        public bool WriteItemToDTM(string value)
        {
            string itemKey = string.Format("{0}{1}", "SetValueOnline::", "TAG_USERFUNCTION");

            if (string.IsNullOrEmpty(itemKey))
            {
                throw new ArgumentNullException("itemKey");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var dtmBaseServices = this.Dtm as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
            if (null == dtmBaseServices)
            {
                return false;
            }

            try
            {
                return dtmBaseServices.SetItem(itemKey, value);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Triggers a private DialogMessageEvent
        /// </summary>
        /// <param name="messageType">the dialog message</param>
        /// <param name="title">the dialog title</param>
        /// <param name="message">the message to be boxed</param>
        internal void ShowPrivateDialog(PrivateDialogMessageType messageType, string title, string message)
        {
            // When the DTM does not expose core functions, no dialog is shown and nothing is
            // reported.
            var dtmCoreFunctions = this.Dtm as PTKDTMInterfacesLib.IDTMCoreFunctionAccess;
            if (dtmCoreFunctions != null)
            {
                dtmCoreFunctions.ShowDialog((int)messageType, title, message);
            }
        }

        /// <summary>
        /// Triggers a private ConfirmationDialog event. Returns the
        /// applicable result for UI business rule
        /// </summary>
        /// <param name="messageType">the dialog message</param>
        /// <param name="title">the dialog title</param>
        /// <param name="message">the message to be boxed</param>
        /// <param name="eMessageButtons">the applicable button to be used.</param>
        /// <param name="eMessageDefault">default: First Button is the default</param>
        /// <param name="confirmationResult">Dialog box result for the selection</param>
        internal void ShowConfirmationDialog(PrivateDialogMessageType messageType, string title, string message, PrivateDialogMessageButtons eMessageButtons, PrivateDialogMessageDefault eMessageDefault, ref int confirmationResult)
        {
            var dtmCoreFunctions = this.Dtm as PTKDTMInterfacesLib.IDTMCoreFunctionAccess;
            if (dtmCoreFunctions != null)
            {
                // confirmationResult is left unchanged if the DTM does not expose core functions,
                // so callers should preset it to their default answer.
                dtmCoreFunctions.ShowConfirmationDialog((int)messageType, title, message, (int)eMessageButtons, (int)eMessageDefault, out confirmationResult);
            }
        }

        protected override string GetFunctionID()
        {
            return this.FunctionID;
        }

        /// <summary>
        /// Executes the DTM function.
        /// </summary>
        /// <param name="functionID">The function ID.</param>
        /// <param name="dtmFunctionParams">The DTM function parameters.</param>
        /// <returns>true or false depending on the status</returns>
        internal bool ExecuteDTMFunction(string functionID, object dtmFunctionParams)
        {
            // The value is sent as "functionId::params", with params turned into a string by
            // concatenation; the method always returns true whether or not the function ran.
            SetItemToDtm(ITEMKEY_EXECUTE_FUNCTION, functionID + "::" + dtmFunctionParams);
            return true;
        }


        /// <summary>
        /// Returns null both when the item is empty and when it is missing an answer, so callers
        /// cannot tell those cases apart.
        /// </summary>
        public string GetIsUnity()
        {
            try
            {
                var isUnity = this.GetItemFromDtm<string>(ITEM_KEY_IS_UNITY);

                if (string.IsNullOrEmpty(isUnity))
                {
                    return null;
                }

                return isUnity;
            }
            catch (InvalidOperationException ex)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Info, "DtmController.GetLayoutFromDtm", ex.ToString());
                }

                // Read failures surface as InvalidLayoutXmlException, so callers catching layout
                // errors handle this case as well.
                throw new InvalidLayoutXmlException(ex);
            }
        }
    }
}
