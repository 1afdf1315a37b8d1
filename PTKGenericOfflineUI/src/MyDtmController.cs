/*
 * Controls the offline UI's exchange with its DTM, writing item values through SetItemToDtm and
 * reading them through GetItemFromDtm under string keys. An edited parameter control may forward
 * its value, then asks the DTM for one parameter's data or the whole offline data set and issues
 * an UpdateUi with the answer. OnUpdateUi lets the base class handle an update first, then handles
 * view-data updates and layout reloads itself, restoring the previously selected view. Apply,
 * cancel and OK send the matching item and/or a close request for the stored invoke id. The last
 * constructed instance is kept in a static field for GetRootController.
 */
using System;
using System.Text;
using System.Xml;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Jigfdt.Fdt100;
using CustomScreenInterface;
using PTKGenericOfflineUI.DtmIntegration;
using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using Interop.dtmMANAGERSatellite_01;
using PTKGenericOfflineUI.Exceptions;
using PTKGenericOfflineUI.FdtActiveX;


namespace PTKGenericOfflineUI
{
    /// <summary>
    /// Concrete controller of the offline UI DTM, implementing the DTM framework <see href="DtmIntegration.DtmController"/> and providing specific handling.
    /// </summary>
    internal class MyDtmController : DtmController
    {
        /// <summary>
        /// Keys for items read from or written to the DTM; the single-config key also starts the
        /// per-parameter request key built in OnControlValueChanged.
        /// </summary>
        protected const string ITEMKEY_CONFIG_DATA = "ItemKeyConfigData";
        protected const string ITEMKEY_CONFIG_DATA_SINGLE = "ItemKeyConfigDataSingle";
        protected const string ITEMKEY_PROCESS_DATA = "ItemKeyProcessData";
        protected const string ITEMKEY_PROCESS_DATA_SINGLE = "ItemKeyProcessDataSingle";
        protected const string ITEMKEY_IDENTIFICATION_DATA = "ItemKeyIdentData";
        protected const string ITEMKEY_OFFLINE_DATA = "ItemKeyOfflineData";
        protected const string ITEM_KEY_IS_UNITY = "IsRunningInsideUnity";
        protected const string ITEMKEY_UI_CULTURE = "CurrentUICulture";
        protected const string ITEMKEY_UPLOAD_DATA = "Upload_Data";

        /// <summary>
        /// Holds the most recently constructed controller; each construction replaces it, and it
        /// stays null until one is built.
        /// </summary>
        private static MyDtmController dtmController;


        /// <summary>
        /// Stores the invoke id used later for close requests and registers this instance as the
        /// one GetRootController returns.
        /// </summary>
        public MyDtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources, string invokeId)
            : base(dtm, viewModel, viewModelMapper, textResources)
        {
            this.InvokeId = invokeId;
            dtmController = this;
            this.Dtm.PrivateDialogEnabled(true);
        }

        public string InvokeId
        {
            get;
            private set;
        }
        internal static MyDtmController GetRootController()
        {
            return dtmController;
        }

        internal void ShowPrivateDialog(CustomScreenInterface.PrivateDialogMessageType messageType, string title, string message)
        {
            // The dialog is shown only when the DTM implements the core function access interface;
            // otherwise the call silently does nothing.
            if (this.Dtm is PTKDTMInterfacesLib.IDTMCoreFunctionAccess dtmSpecificServices)
            {
                dtmSpecificServices.ShowDialog((int)messageType, title, message);
            }
        }

        internal void ShowConfirmationDialog(CustomScreenInterface.PrivateDialogMessageType messageType, string title, string message, CustomScreenInterface.PrivateDialogMessageButtons eMessageButtons, CustomScreenInterface.PrivateDialogMessageDefault eMessageDefault, ref int confirmationResult)
        {
            // Without that interface no dialog appears and confirmationResult keeps the value the
            // caller passed in.
            if (this.Dtm is PTKDTMInterfacesLib.IDTMCoreFunctionAccess dtmSpecificServices)
            {
                dtmSpecificServices.ShowConfirmationDialog((int)messageType, title, message, (int)eMessageButtons, (int)eMessageDefault, out confirmationResult);    
            }
            
        }

        public void ApplyChanges()
        {
            // Apply is signalled with an empty string because SetItemToDtm rejects a null value.
            // Only when the DTM accepts it is the offline data re-read and pushed to the view.
            if (this.SetItemToDtm(ItemkeyApply, string.Empty))
            {
                this.UpdateUi(new UpdateUiArgs(Constants.UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(ITEMKEY_OFFLINE_DATA)));
            }
        }

        /// <summary>
        /// Only a null or empty key or a null value throws. It returns false when the DTM lacks the
        /// base services interface or SetItem throws, and that exception is logged if a view model
        /// exists.
        /// </summary>
        protected bool SetItemToDtm(string itemKey, object value)
        {
            if (string.IsNullOrEmpty(itemKey))
            {
                throw new ArgumentNullException("itemKey");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var dtmServices = this.Dtm as IDTMBaseServices;
            if (dtmServices == null)
            {
                return false;
            }

            try
            {
                return dtmServices.SetItem(itemKey, value);
            }
            catch (Exception ex)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.SetItemToDtm", ex.ToString());
                }
                return false;
            }
        }

        public void CancelChanges()
        {
            // The cancel result is ignored: the close request for this invoke id is sent whether
            // or not the DTM accepted the cancel.
            this.SetItemToDtm(ItemkeyCancel, string.Empty);
            var dtmServices = this.Dtm as IDTMBaseServices;
            if (dtmServices != null)
            {
                try
                {
                    dtmServices.CloseRequest(InvokeId);
                }
                catch (Exception ex)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Warning, "OfflinUIController.CancelChanges", ex.ToString());
                }
            }
        }

        public void OnOk()
        {
            // Unlike ApplyChanges and CancelChanges, OK sends no item; it only asks the DTM to
            // close this invoke id, logging any failure as a warning.
            var dtmServices = this.Dtm as IDTMBaseServices;
            if (dtmServices != null)
            {
                try
                {
                    dtmServices.CloseRequest(InvokeId);
                }
                catch (Exception ex)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Warning, "OfflinUIController.OnOk", ex.ToString());
                }
            }
        }


        protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            

            // Only these four tags are written back, under the set-value prefix followed by the
            // tag, e.g. TAG_PTK appended to that prefix. Every tag, these included, then continues
            // to the refresh below.
            if (string.Equals(parameterControlViewModel.Tag, "TAG_PARTNER") || string.Equals(parameterControlViewModel.Tag, "TAG_PTK") || string.Equals(parameterControlViewModel.Tag, "TAG_IOCNTRL") || string.Equals(parameterControlViewModel.Tag, "TAG_Identity"))
            {
                var itemKey = string.Format("{0}{1}", Constants.UpdateReason.ItemKeySetValue, parameterControlViewModel.Tag);
                this.SetItemToDtm(itemKey, parameterControlViewModel.ConvertValueToString());
            }
            // A value that is not XML names no single parameter, so the whole offline data set is
            // fetched for it.
            var requestedParameter = this.GetRequestedParameter(parameterControlViewModel.ConvertValueToString());

            if (requestedParameter != null)
            {
                var sb = new StringBuilder();
                sb.Append(ITEMKEY_CONFIG_DATA_SINGLE);
                sb.Append("::");
                sb.Append(parameterControlViewModel.Tag);
                sb.Append("::");
                sb.Append(requestedParameter);
                
                this.UpdateUi(new UpdateUiArgs(Constants.UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(sb.ToString())));
                // Returning here skips the full offline data reload below.
                return;
            }

            this.UpdateUi(new UpdateUiArgs(Constants.UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(ITEMKEY_OFFLINE_DATA)));
        }

        /*
          * Snippet:
                <Par Type="tClearParameter" Value="1" />
                or <Par  Type="tClearParameter" ParentID="CMD1" Id="1"  Value="0" />
          */
        private string GetRequestedParameter(string valueXml)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver, external resources referenced by the value are not fetched while
            // parsing.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(valueXml);
            }
            catch (XmlException)
            {
                // Parse failures are swallowed and reported as null rather than thrown.
                return null;
            }
            if (xmlDoc.DocumentElement != null)
            {
                var nodes = xmlDoc.DocumentElement.ChildNodes;
                // The root element must have exactly one child, named Par; zero or several
                // children give null.
                if (nodes.Count == 1)
                {
                    var idString = string.Empty;
                    if (nodes[0].Name == "Par")
                    {
                        // A Par without an Id attribute names no single parameter.
                        if (nodes[0].Attributes["ParentID"] != null && nodes[0].Attributes["Id"] != null)
                        {
                            // With both attributes the id is ParentID::Id, e.g. CMD1::1; with only
                            // Id it is that attribute's value.
                            idString = nodes[0].Attributes["ParentID"].Value;
                            idString += "::";
                            idString += nodes[0].Attributes["Id"].Value;
                        }
                        else
                        {
                            idString = nodes[0].Attributes["Id"]?.Value;
                        }
                    }
                    // A null or empty id, including an empty Id attribute, falls through to null.
                    if (!string.IsNullOrEmpty(idString))
                    {
                        return idString;
                    }
                }
            }
            
            return null;
        }


        protected override bool OnUpdateUi(UpdateUiArgs args)
        {
            // The base class gets the first chance. When it handles the update, a string status
            // payload is also passed to the status deserializer, and true is returned either way.
            if (base.OnUpdateUi(args))
            {
                if (args.Reason == Constants.UpdateReason.DtmStatusChanged)
                {
                    var deserializer = new XmlEntityDeserializer();
                    if (args.Details != null && args.Details is string)
                    {
                        deserializer.ReadDtmStatusInfo(args.Details.ToString());
                    }
                    return true;
                }
                
                return true;
            }

            if (args.Reason == Constants.UpdateReason.UpdateReasonUpdateViewData)
            {
                // The Upload_Data key as payload means the data is first fetched from the DTM
                // under that key. Any other string payload is the view data itself. A null or
                // non-string payload updates nothing but still counts as handled.
                if (args.Details != null && args.Details.Equals(ITEMKEY_UPLOAD_DATA))
                {
                    this.UpdateViewData(this.GetItemFromDtm<string>(ITEMKEY_UPLOAD_DATA));
                }
                else if (args.Details != null && args.Details is string)
                {
                    this.UpdateViewData(args.Details.ToString());
                }
                return true;
            }

            // after this update, select the view the user had opened before
            if (args.Reason == Constants.UpdateReason.UpdateReasonLoadLayout)
            {
                // The id is captured before GetLayoutFromDtm runs because RestoreView compares it
                // against the views present after the reload.
                var currentViewId = this.ViewModel.ApplicationArea.CurrentViewId;
                this.GetLayoutFromDtm();
                this.RestoreView(currentViewId);
                return true;
            }

            // False tells the caller this reason was not handled here.
            return false;
        }

        /// <summary>
        /// Selects the view whose id matches. If none matches and navigation has root elements, the
        /// first root element is activated instead; with neither, nothing changes.
        /// </summary>
        private void RestoreView(string currentViewId)
        {
            var currentAppViewFound = false;

            foreach (ApplicationViewBaseViewModel view in this.ViewModel.ApplicationArea.ApplicationViews)
            {
                if (view.ApplicationViewId == currentViewId)
                {
                    this.ViewModel.ApplicationArea.CurrentViewId = currentViewId;
                    currentAppViewFound = true;
                    break;
                }
            }
            if (!currentAppViewFound && this.ViewModel.Navigation.RootElements.Count > 0)
            {
                var currentView = this.ViewModel.Navigation.RootElements[0]; // fail safe...
                if (currentView != null)
                {
                    currentView.Activate();
                }
            }
        }

        public string GetOfflineUICultureFromDtm()
        {
            // Without the base services interface, null is returned and nothing is logged; a null
            // item from the DTM is logged as an error and returned as null.
            var interactionDtmServices = this.Dtm as IDTMBaseServices;
            if (interactionDtmServices == null)
            {
                return null;
            }
            var item = this.GetItemFromDtm<string>(ITEMKEY_UI_CULTURE);

            if (item == null)
            {
                this.ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetOfflineUICultureFromDtm", "The DTM did not respond to a GetItem request with the key CurrentUICulture");
            }
            return item as string;
        }

        public string GetIsUnity()
        {
            
            try
            {
                var isUnity = this.GetItemFromDtm<string>(ITEM_KEY_IS_UNITY);

                // An empty answer is normalized to null, so callers need only a null check.
                if (string.IsNullOrEmpty(isUnity))
                {
                    return null;
                }

                return isUnity;
            }
            catch (InvalidOperationException exception)
            {
                // Only an InvalidOperationException from the read is caught: it is logged when a
                // view model exists and rethrown wrapped in InvalidLayoutXmlException, while other
                // exceptions pass through unchanged.
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetLayoutFromDtm", exception.ToString());
                }

                throw new InvalidLayoutXmlException(exception);
            }
        }

        
    }
}
