/*
 * Bridges a DTM object and the DTM UI view model. It reads layout and data-set XML from the DTM
 * through the IDTMBaseServices GetItem and SetItem calls, deserializes it with
 * XmlEntityDeserializer and hands the result to ViewModelMapper, which builds and fills the
 * sub-models. InitializeLayoutFromDtm creates the identification, status and action areas, then
 * loads the layout and after it the complete data set. Changes flow back through subscriptions:
 * when the view model replaces its ApplicationArea or Navigation, handlers move control
 * value-change and navigation events to the new objects and forward them to virtual hooks.
 * UpdatingFromDtm keeps writes that come from the DTM from being reported as user edits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using PTKGenericOfflineUI.FdtActiveX;
using PTKGenericOfflineUI.Exceptions;

namespace PTKGenericOfflineUI.DtmIntegration
{
    /// <summary>
    /// Base controller: subclasses override the On... hooks and use the protected GetItemFromDtm
    /// and SetItemToDtm helpers to exchange items with the DTM.
    /// </summary>
    internal class DtmController
    {
        protected const string ItemkeyApply = "ApplyChanges";
        protected const string ItemkeyCancel = "CancelChanges";
        /// <summary>
        /// Keys passed to the DTM's GetItem. The layout description is requested first, then the
        /// complete data set fills the controls that the layout created.
        /// </summary>
        protected const string ItemkeyDataSet = "CompleteDataSet";
        protected const string ItemKeyLayoutDesc = "LayoutDescription";
        private readonly TextResources _textResources;

        public DtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper,
            TextResources textResources)
        {
            Dtm = dtm;
            _textResources = textResources;
            ViewModel = viewModel;
            ViewModelMapper = viewModelMapper;

            // These subscriptions let the handlers below move control and navigation subscriptions
            // whenever ApplicationArea or Navigation is replaced. Without them, user edits would
            // never reach OnControlValueChanged.
            viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            viewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        public IDtm Dtm { get; private set; }
        public DtmUiViewModel ViewModel { get; private set; }
        protected ViewModelMapper ViewModelMapper { get; private set; }
        /// <summary>
        /// True while DTM data is being written into the view model (UpdateUi, GetLayoutFromDtm).
        /// HandleControlPropertyChanged ignores value changes during that time, so they are not
        /// echoed back as user edits.
        /// </summary>
        protected bool UpdatingFromDtm { get; set; }

        public void UpdateDtmInfo()
        {
            // Only a DTM that implements the satellite IDTMBaseServices interface can be queried;
            // for any other DTM the status is left unchanged.
            var servicesFdt13 = Dtm as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
            if (servicesFdt13 == null) 
                return;

            DtmInfo info;
            try
            {
                // retrieve the DTM status info
                var statusInfoXml = servicesFdt13.GetDTMInfo();

                // deserialize status info from xml
                var deserializer = new XmlEntityDeserializer();
                info = deserializer.ReadDtmStatusInfo(statusInfoXml);
            }
            catch (Exception e)
            {
                if (ViewModel != null)
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateDtmInfo", e.ToString());
                return;
            }

            ViewModelMapper.MapDtmStatusInfo(info);
        }

        public void InitializeLayoutFromDtm()
        {
            // create sub-models
            ViewModel.IdentificationArea = new IdentificationAreaViewModel();
            // The status area always starts in the Offline connection state, with its text looked
            // up in TextResources.
            ViewModel.StatusArea = new StatusAreaViewModel { ConnectionState = ConnectionState.Offline, ConnectionStateText = _textResources.TranslateText(TextResources.OFFLINE_UI_STATUS_CONNECTION_STATE_OFFLINE) };
            ViewModel.ActionArea = new ActionAreaViewModel();
            // Loads the layout and data set only after the three sub-models above are in place.
            GetLayoutFromDtm();
        }

        public virtual string TranslateText(int textId)
        {
            return _textResources.TranslateText(textId);
        }

        public void UpdateUi(UpdateUiArgs args)
        {
            try
            {
                // The flag is set around the subclass hook and cleared in finally even if
                // OnUpdateUi throws. Control changes caused by the update are therefore not
                // treated as user input, while later edits are still seen.
                UpdatingFromDtm = true;
                OnUpdateUi(args);
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Parses a ViewDataInfo XML string and maps its control data into the existing application
        /// area. Malformed XML is logged and rethrown as InvalidControlDataXmlException. Missing
        /// control data, or no application area yet, leaves the view model untouched.
        /// </summary>
        public virtual void UpdateViewData(string viewDataXml)
        {
            var deserializer = new XmlEntityDeserializer();

            ViewDataInfo viewDataInfo;
            try
            {
                viewDataInfo = deserializer.ReadViewDataInfo(viewDataXml);
            }
            catch (InvalidOperationException e)
            {
                if (ViewModel != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateViewData", e.ToString());
                }
                throw new InvalidControlDataXmlException(e);
            }

            if (viewDataInfo == null || viewDataInfo.ControlData == null)
                return;

            // Control data can only be mapped onto controls created from the layout, so without an
            // application area the data is dropped.
            if (ViewModel.ApplicationArea != null)
            {
                ViewModelMapper.MapControlData(viewDataInfo.ControlData);
            }
        }

        /// <summary>
        /// Typed wrapper over the raw GetItem. It returns null when the DTM gave nothing or the
        /// call failed, and also when the result has another type; both cases are logged at Debug
        /// level. For example, asking for string when the DTM returns another object type logs the
        /// type message and yields null.
        /// </summary>
        protected TExpectedResultType GetItemFromDtm<TExpectedResultType>(string itemKey) where TExpectedResultType : class
        {
            var unknownReceived = GetItemFromDtm(itemKey);
            if (unknownReceived == null)
            {
                ViewModel.LogService.LogMessage(LogLevel.Debug, "DtmController.GetItemFromDtm", 
                                                "The DTM did not respond to a GetItem request with the key " + itemKey);
                return null;
            }

            if (!typeof(TExpectedResultType).IsAssignableFrom(unknownReceived.GetType()))
            {
                var message = "The DTM responded to a GetItem request with the key " + itemKey +
                    " but the result has an unexpected data type.";
                ViewModel.LogService.LogMessage(LogLevel.Debug, "DtmController.GetItemFromDtm", message);
            }

            return unknownReceived as TExpectedResultType;
        }

        /// <summary>
        /// Fetches the layout description XML, builds navigation and application area view models
        /// from whichever parts are present, then loads the complete data set into them. A missing
        /// or empty layout returns early without loading data. Malformed layout XML is logged and
        /// thrown as InvalidLayoutXmlException. UpdatingFromDtm stays true throughout and is
        /// cleared in finally.
        /// </summary>
        protected virtual void GetLayoutFromDtm()
        {
            try
            {
                UpdatingFromDtm = true;

                var layoutDescriptionXml = GetItemFromDtm<string>(ItemKeyLayoutDesc);
                if (string.IsNullOrEmpty(layoutDescriptionXml))
                    return;

                var deserializer = new XmlEntityDeserializer();

                UiLayoutDescriptionInfo uiLayout;
                try
                {
                    uiLayout = deserializer.ReadUiLayoutDescriptionInfo(layoutDescriptionXml);
                }
                catch (InvalidOperationException e)
                {
                    if (ViewModel != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetLayoutFromDtm", e.ToString());
                    }

                    throw new InvalidLayoutXmlException(e);
                }

                if (uiLayout.NavigationArea != null)
                    ViewModelMapper.CreateNavigationViewModel(uiLayout.NavigationArea);

                if (uiLayout.ApplicationArea != null)
                    ViewModelMapper.CreateApplicationAreaViewModel(uiLayout.ApplicationArea);

                // Must come after the application area is created, because UpdateViewData discards
                // control data when no application area exists.
                GetAllViewDataFromDtm();
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Bad data-set XML is logged instead of rethrown, so a layout that loaded is still shown
        /// when its data cannot be parsed. A missing or empty data set is skipped.
        /// </summary>
        private void GetAllViewDataFromDtm()
        {

            var dataSet = GetItemFromDtm<string>(ItemkeyDataSet);

            try
            {
                if (!String.IsNullOrEmpty(dataSet))
                    UpdateViewData(dataSet);
            }
            catch (InvalidControlDataXmlException e)
            {
                ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.GetAllViewDataFromDtm",
                   e.ToString());
            }
        }

        /// <summary>
        /// Hook for user edits of a control's Value or IdentityValue; it is empty in this base
        /// class.
        /// </summary>
        protected virtual void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {}

        protected virtual void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        { }

        /// <summary>
        /// Returns true when the reason was handled here. For DtmStatusChanged, a string in Details
        /// is parsed as DtmInfo and mapped; without such details the reason still counts as
        /// handled. Overrides can call this and handle other reasons when it returns false.
        /// </summary>
        protected virtual bool OnUpdateUi(UpdateUiArgs args)
        {
            if (args.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                var xmlDeserializer = new XmlEntityDeserializer();
                if (args.Details != null && args.Details is string)
                {
                    // update dtm status info - note: this xml is sent by factory talk only with status dtm setup
                    DtmInfo info = xmlDeserializer.ReadDtmStatusInfo(args.Details.ToString());
                    ViewModelMapper.MapDtmStatusInfo(info);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// An empty key or a null value throws ArgumentNullException before the DTM is touched. A
        /// DTM without IDTMBaseServices ignores the call, and DTM errors are only logged at Debug
        /// level, so callers get no failure signal.
        /// </summary>
        protected void SetItemToDtm(string itemKey, object value)
        {
            if (string.IsNullOrEmpty(itemKey))
                throw new ArgumentNullException("itemKey");

            if (value == null)
                throw new ArgumentNullException("value");

            var servicesFdt13 = Dtm as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
            if (servicesFdt13 == null)
                return;

            try
            {
                servicesFdt13.SetItem(itemKey, value);
            }
            catch (Exception e)
            {
                if (ViewModel != null)
                    ViewModel.LogService.LogMessage(LogLevel.Debug, "DtmController.SetItemToDtm", e.ToString());
            }
        }

        private void ConnectToValueChangedEvents(bool connect)
        {
            // Requires ApplicationArea to be set; both callers check it first.
            ConnectToValueChangedEvents(ViewModel.ApplicationArea.ApplicationViews, connect);
        }

        /// <summary>
        /// Walks the view tree recursively: plain application views contribute their controls,
        /// tabbed views are descended into, and any other view type is skipped. The same walk adds
        /// or removes the handler, so a disconnect reaches exactly the controls a connect over the
        /// same tree reached.
        /// </summary>
        private void ConnectToValueChangedEvents(System.Collections.Generic.IEnumerable<ApplicationViewBaseViewModel> applicationViews, bool connect)
        {
            // iterate all application (tab) pages
            foreach (var applicationView in applicationViews)
            {
                if (applicationView is ApplicationViewViewModel)
                {
                    var objectWithControls = (ApplicationViewViewModel)applicationView;
                    foreach (var control in objectWithControls.Controls)
                    {
                        // connect to control's value change event
                        if (connect)
                        {
                            control.PropertyChanged += HandleControlPropertyChanged;
                        }
                        else
                        {
                            control.PropertyChanged -= HandleControlPropertyChanged;
                        }
                    }
                }
                else if (applicationView is TabbedApplicationViewViewModel)
                {
                    var page = (TabbedApplicationViewViewModel)applicationView;
                    ConnectToValueChangedEvents(page.ApplicationViews, connect);
                }
            }
        }

        /// <summary>
        /// Returns null when the DTM lacks IDTMBaseServices, when GetItem throws (logged at Debug
        /// level), or when the DTM itself returns null.
        /// </summary>
        private object GetItemFromDtm(string itemKey)
        {
            var servicesFdt13 = Dtm as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
            if (servicesFdt13 == null)
                return null;

            try
            {
                return servicesFdt13.GetItem(itemKey);
            }
            catch (Exception e)
            {
                if (ViewModel != null)
                    ViewModel.LogService.LogMessage(LogLevel.Debug, "DtmController.GetItemFromDtm", e.ToString());
            }

            return null;
        }

        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (UpdatingFromDtm) return;

            // Only these two property names count as value edits; notifications for any other
            // property are ignored.
            if (args.PropertyName == "Value" || args.PropertyName == "IdentityValue")
            {
                if (sender is ParameterControlViewModel)
                {
                    var control = (ParameterControlViewModel)sender;
                    OnControlValueChanged(control);
                }
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            OnNavigationElementActivated(e);
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name means all properties changed, so both the application
            // area and the navigation subscriptions are refreshed.
            var isAllPropertiesChangedEvent = string.IsNullOrEmpty(e.PropertyName);

            // change handling, depending on subject of event
            if (isAllPropertiesChangedEvent || e.PropertyName == "ApplicationArea")
            {
                // connect event handler for all sub-models refering to application layer values
                if (ViewModel.ApplicationArea != null)
                {
                    ConnectToValueChangedEvents(true);
                }
            }

            if (isAllPropertiesChangedEvent || e.PropertyName == "Navigation")
            {
                if (ViewModel.Navigation != null)
                {
                    ViewModel.Navigation.NavigationElementActivated += HandleNavigationElementActivated;
                }
            }
        }

        /// <summary>
        /// Runs before the property is replaced, while the old ApplicationArea and Navigation are
        /// still reachable. Handlers are removed from the old objects here, so those objects stop
        /// calling this controller once they are swapped out.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            var isAllPropertiesChangedEvent = string.IsNullOrEmpty(e.PropertyName);

            // change handling, depending on subject of event
            if (isAllPropertiesChangedEvent || e.PropertyName == "ApplicationArea")
            {
                // disconnect event handler for all sub-models refering to application layer values
                if (ViewModel.ApplicationArea != null)
                {
                    ConnectToValueChangedEvents(false);
                }
            }

            if (isAllPropertiesChangedEvent || e.PropertyName == "Navigation")
            {
                if (ViewModel.Navigation != null)
                {
                    ViewModel.Navigation.NavigationElementActivated -= HandleNavigationElementActivated;
                }
            }
        }
    }
}
