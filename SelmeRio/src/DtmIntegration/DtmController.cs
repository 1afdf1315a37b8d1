using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Interop.dtmMANAGERSatellite_01;

using Jigfdt.Fdt100;

using SydaRio.DtmManager.DtmUi.ViewModel;

using SelmeRio.DtmIntegration.Mapping;
using SelmeRio.DtmIntegration.XmlEntities;

using SelmeRio.Exceptions;
using SelmeRio.FdtActiveX;

namespace SelmeRio.DtmIntegration
{
    /// <summary>
    /// Base manager-side DTM class.
    /// </summary>
    public class DtmController
    {
        protected const string ItemkeyApply = "ApplyChanges";
        protected const string ItemkeyCancel = "CancelChanges";
        protected const string ItemkeyDataSet = "CompleteDataSetCustomFunction";
        protected const string ItemKeyLayoutDesc = "ItemKeyCustomUiData";
        protected const string IdentityInformation = "IdentityInfo";
        protected const string uiInformation = "UiInformation";

        private readonly TextResources _textResources;

        /// <summary>
        /// Constructor.
        /// Creates an instance used in the manager using the provided IDtm and view model implemetation objects.
        /// </summary>
        /// <param name="dtm">Set by the manager prior to initialization.</param>
        /// <param name="viewModel">Top level view model which provides access to all the views.</param>
        /// <param name="viewModelMapper">Object capable of instantiating various view models based on xml read from the DTM.</param>
        /// <param name="textResources">Resource manager for DTM UI texts.</param>
        public DtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources)
        {
            this.Dtm = dtm;
            _textResources = textResources;
            this.ViewModel = viewModel;
            this.ViewModelMapper = viewModelMapper;

            // Handlers are attached here and never detached, so the controller stays reachable
            // from the view model for as long as the view model lives.
            ViewModel.PropertyChanged += this.HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging += this.HandleViewModelPropertyChanging;
        }


        #region Properties

        /// <summary>
        /// The Dtm object implementing this DtmController.
        /// </summary>
        public IDtm Dtm { get; private set; }

        /// <summary>
        /// The view model used to store the state loaded from the DTM.
        /// </summary>
        public DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets an object capable of instantiating various view models based on xml read from the DTM.
        /// </summary>
        protected ViewModelMapper ViewModelMapper { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the controller logic is currently updating the ViewModel due to a change in DTM.
        /// </summary>
        protected bool UpdatingFromDtm { get; set; }

        #endregion


        #region Methods

        /// <summary>
        /// Gets information about the Dtm: Version numbers, state etc.
        /// </summary>
        public void UpdateDtmInfo()
        {
            // A DTM that does not implement IDTMBaseServices is tolerated; every DTM access then
            // becomes a silent no-op.
            IDTMBaseServices services = Dtm as IDTMBaseServices;

            if (services == null)
            {
                return;
            }

            DtmInfo dtmInfo;

            // Any failure while reading or parsing the status is logged and swallowed, leaving the
            // view model's status unchanged.
            try
            {
                // Get the current DTM info.
                string xmlStringData = services.GetDTMInfo();

                // Parse the information.
                XmlEntityDeserializer reader = new XmlEntityDeserializer();
                dtmInfo = reader.ReadDtmStatusInfo(xmlStringData);
            }
            catch (Exception exception)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateDtmInfo", exception.ToString());
                }

                return;
            }

            // Add the information to the view model.
            this.ViewModelMapper.MapDtmStatusInfo(dtmInfo);
        }

        /// <summary>
        /// Initializes DTM layout from DTM Description file and other available information (state etc.)
        /// </summary>
        public void InitializeLayoutFromDtm()
        {
            // The areas are replaced before the layout is read, so the identification, status and
            // action areas are reset even if the DTM returns no layout.
            this.ViewModel.IdentificationArea = new IdentificationAreaViewModel();

            this.ViewModel.StatusArea = new StatusAreaViewModel
            {
                ConnectionState = ConnectionState.Disconnected,
                ConnectionStateText = _textResources.TranslateText(TextId.DtmConnectionStateDisconnected),
            };

            this.ViewModel.ActionArea = new ActionAreaViewModel();

            // GetLayoutFromDtm can throw InvalidLayoutXmlException when the layout XML cannot be
            // parsed; it is not caught here.
            this.GetLayoutFromDtm();
        }

        /// <summary>
        /// Method for translating texts in the settings view model.
        /// This method is expected to be overridden by derived classes to customize the manner in which the text is translated.
        /// </summary>
        /// <param name="textId">Id of the text id to translate.</param>
        /// <returns>Returns the text translated for the current locale. If no text exists, a mark signifying this is returned.</returns>
        public virtual string TranslateText(int textId)
        {
            return _textResources.TranslateText(textId);
        }

        /// <summary>
        /// Update user interface depending on reason.
        /// </summary>
        /// <param name="args">Contains the reason for update.</param>
        public void UpdateUi(UpdateUiArgs args)
        {
            // The flag is cleared in finally so that an exception in OnUpdateUi does not leave
            // control value changes permanently ignored.
            try
            {
                this.UpdatingFromDtm = true;

                this.OnUpdateUi(args);
            }
            finally
            {
                this.UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Updates the Data Set used to configure the device.
        /// </summary>
        /// <param name="viewDataXml">XML document read from the device.</param>
        public virtual void UpdateViewData(string viewDataXml)
        {
            XmlEntityDeserializer reader = new XmlEntityDeserializer();
            ViewDataInfo viewDataInfo;

            try
            {
                viewDataInfo = reader.ReadViewDataInfo(viewDataXml);
            }
            catch (InvalidOperationException exception)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateViewData", exception.ToString());
                }

                throw new InvalidControlDataXmlException(exception);
            }

            // A null result or a document without control data is ignored rather than clearing
            // existing values.
            if (viewDataInfo == null || viewDataInfo.ControlData == null)
            {
                return;
            }

            // Control data is only mapped once an application area exists, so data arriving before
            // the layout is dropped.
            if (this.ViewModel.ApplicationArea != null)
            {
                this.ViewModelMapper.MapControlData(viewDataInfo.ControlData);
            }
        }

        /// <summary>
        /// Returns null when the DTM gives no answer or an answer of the wrong type; both cases are
        /// logged as warnings, not thrown.
        /// </summary>
        protected TExpectedResultType GetItemFromDtm<TExpectedResultType>(string itemKey)
            where TExpectedResultType : class
        {
            object result = this.GetItemFromDtm(itemKey);

            if (result == null)
            {
                this.ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", "The DTM did not respond to a GetItem request with the key " + itemKey);
                return null;
            }

            if (!typeof(TExpectedResultType).IsAssignableFrom(result.GetType()))
            {
                var message = "The DTM responded to a GetItem request with the key " + itemKey + " but the result has an unexpected data type.";
                this.ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", message);
            }

            return result as TExpectedResultType;
        }
        #endregion


        #region Extensive methods

        /// <summary>
        /// Get layout data and update layout.
        /// </summary>
        protected virtual void GetLayoutFromDtm()
        {
            try
            {
                // Set while the layout builds view models, so value changes raised during
                // construction are not reported back as user edits.
                this.UpdatingFromDtm = true;

                // With the default GetFunctionID the key ends in "::" followed by nothing, because
                // concatenating null yields an empty string.
                string xmlStringData = this.GetItemFromDtm<string>(ItemKeyLayoutDesc + "::" + GetFunctionID());

                // A missing or empty layout leaves the navigation and application areas as they
                // were; finally still resets the flag.
                if (string.IsNullOrEmpty(xmlStringData))
                {
                    return;
                }

                XmlEntityDeserializer reader = new XmlEntityDeserializer();
                UiLayoutDescriptionInfo uiDescription;

                try
                {
                    uiDescription = reader.ReadUiLayoutDescriptionInfo(xmlStringData);
                }
                catch (InvalidOperationException exception)
                {
                    if (this.ViewModel != null)
                    {
                        this.ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetLayoutFromDtm", exception.ToString());
                    }

                    throw new InvalidLayoutXmlException(exception);
                }

                // Navigation is created before the application area; each is optional in the
                // layout XML.
                if (uiDescription.NavigationArea != null)
                {
                    this.ViewModelMapper.CreateNavigationViewModel(uiDescription.NavigationArea);
                }

                if (uiDescription.ApplicationArea != null)
                {
                    this.ViewModelMapper.CreateApplicationAreaViewModel(uiDescription.ApplicationArea);
                }

                this.GetAllViewDataFromDtm();
            }
            finally
            {
                this.UpdatingFromDtm = false;
            }
        }


        /// <summary>
        /// Gets the id of the function repstented by this manager-side DTM instance.
        /// This method should be overridden by derived classes if the presence of any functions are implied by the use of specific tag names within the UiDescription.xml file.
        /// </summary>
        /// <returns>Default implementation returns null.</returns>
        protected virtual string GetFunctionID()
        {
            return null;
        }


        /// <summary>
        /// Updates data set from DTM. Used on initialization and during updates.
        /// </summary>
        private void GetAllViewDataFromDtm()
        {
            // Read before the try block, so only exceptions from UpdateViewData are caught here;
            // lookup failures are already logged and yield null.
            string xmlStringData = this.GetItemFromDtm<string>(ItemkeyDataSet);

            try
            {
                if (!string.IsNullOrEmpty(xmlStringData))
                {
                    this.UpdateViewData(xmlStringData);
                }
            }
            catch (InvalidControlDataXmlException exception)
            {
                this.ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.GetAllViewDataFromDtm", exception.ToString());
            }
        }


        /// <summary>
        /// Method that is called when the value of a control had been changed.
        /// The default implementation does nothing, but this method can be overridden to specially process value changes of specific controls.
        /// </summary>
        /// <param name="parameterControlViewModel">ViewModel of the control that had its value changed.</param>
        protected virtual void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
        }


        /// <summary>
        /// Method that is called when a navigation area item has been double-clicked.
        /// The default implementation does nothing.
        /// Override this method to change the DTM behavior when a navigation item has been double-clicked.
        /// </summary>
        /// <param name="e">Argument for the event raised by the navigation view model. Contains information about which view model was double-clicked.</param>
        protected virtual void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
        }


        /// <summary>
        /// Method that is called when a new DTM state has been set in the DTM.
        /// </summary>
        /// <param name="args">Contains information about the reason for the update.</param>
        /// <returns>Returns true if the update was handled; false otherwise.</returns>
        protected virtual bool OnUpdateUi(UpdateUiArgs args)
        {
            // Only status changes are handled here; derived classes can handle other reasons and
            // should use the return value to tell whether the base class handled one.
            if (args.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                XmlEntityDeserializer xmlReader = new XmlEntityDeserializer();

                // The status is only re-read when the details carry XML text; otherwise the reason
                // still counts as handled.
                if (args.Details != null && args.Details is string)
                {
                    DtmInfo dtmInfo = xmlReader.ReadDtmStatusInfo(args.Details.ToString());
                    this.ViewModelMapper.MapDtmStatusInfo(dtmInfo);
                }

                return true;
            }

            return false;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Helper method for setting a value in the Dtm
        /// </summary>
        /// <param name="itemKey">Name of the XML element (denoted by a "path") in the device description that the value belongs to.
        /// Note that this value is not the key of the Dtm GetItem/SetItem methods.</param>
        /// <param name="value">The new value to set.</param>        
        protected void SetItemToDtm(string itemKey, object value)
        {
            // An empty key is also rejected, though it is reported as ArgumentNullException.
            if (string.IsNullOrEmpty(itemKey))
            {
                throw new ArgumentNullException("itemKey");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            IDTMBaseServices services = Dtm as IDTMBaseServices;

            if (services == null)
            {
                return;
            }

            // SetItem failures are logged as warnings and not reported to the caller.
            try
            {
                services.SetItem(itemKey, value);
            }
            catch (Exception exception)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.SetItemToDtm", exception.ToString());
                }
            }
        }

        /// <summary>
        /// Connects or disconnects to the ValueChanged event of each ParameterControlViewModel.
        /// </summary>
        /// <param name="connect">If set to <c>true</c> connects.</param>
        private void ConnectToValueChangedEvents(bool connect)
        {
            // Requires ApplicationArea to be non-null; both callers check this first.
            this.ConnectToValueChangedEvents(this.ViewModel.ApplicationArea.ApplicationViews, connect);
        }

        /// <summary>
        /// Connects or disconnects to the ValueChanged event of each ParameterControlViewModel.
        /// </summary>
        /// <param name="applicationViews">Contains the application views whose controls to connect to.</param>
        /// <param name="connect">If set to <c>true</c> connects.</param>
        private void ConnectToValueChangedEvents(
            System.Collections.Generic.IEnumerable<ApplicationViewBaseViewModel> applicationViews,
            bool connect)
        {
            foreach (ApplicationViewBaseViewModel applicationViewModel in applicationViews)
            {
                // Only controls in generic views are wired; tabbed containers are walked
                // recursively, and other view types are skipped.
                if (applicationViewModel is ApplicationViewViewModel)
                {
                    ApplicationViewViewModel genericView = (ApplicationViewViewModel)applicationViewModel;

                    // Check the controls inside each application view for value changed events.
                    foreach (ControlViewModel controlViewModel in genericView.Controls)
                    {
                        if (connect)
                        {
                            controlViewModel.PropertyChanged += this.HandleControlPropertyChanged;
                        }
                        else
                        {
                            controlViewModel.PropertyChanged -= this.HandleControlPropertyChanged;
                        }
                    }
                }
                else if (applicationViewModel is TabbedApplicationViewViewModel)
                {
                    // The same holds true for tabs but in this case there are some number of application views inside each tab.
                    TabbedApplicationViewViewModel tabbedContainer = (TabbedApplicationViewViewModel)applicationViewModel;
                    this.ConnectToValueChangedEvents(tabbedContainer.ApplicationViews, connect);
                }
            }
        }


        /// <summary>
        /// Helper method for accessing the Dtm.
        /// </summary>
        /// <param name="itemKey">Name of the XML element (denoted by a "path") in the device description that the value belongs to.
        /// Note that this value is not the key of the Dtm GetItem/SetItem methods.</param>
        /// <returns>Returns the value of the item in the Dtm if it exists, null otherwise.</returns>
        private object GetItemFromDtm(string itemKey)
        {
            IDTMBaseServices services = Dtm as IDTMBaseServices;

            if (services == null)
            {
                return null;
            }

            try
            {
                return services.GetItem(itemKey);
            }
            catch (Exception exception)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", exception.ToString());
                }
            }

            return null;
        }

        /// <summary>
        /// Handles ApplicationViewViewModel property changed.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="args">Contains event data.</param>
        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Changes made while applying DTM data are not echoed back as user edits.
            if (this.UpdatingFromDtm)
            {
                return;
            }

            if (args.PropertyName == "Value"
                && sender is ParameterControlViewModel)
            {
                ParameterControlViewModel parameterControlViewModel = (ParameterControlViewModel)sender;
                this.OnControlValueChanged(parameterControlViewModel);
            }
        }

        /// <summary>
        /// Handles navigation element activated.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Contains event data.</param>
        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            this.OnNavigationElementActivated(e);
        }

        /// <summary>
        /// Handles the view model property changed event.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Contains event data.</param>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or null property name means all properties changed, as PropertyChanged
            // conventions define.
            bool allChanged = string.IsNullOrEmpty(e.PropertyName);

            if (allChanged || e.PropertyName == "ApplicationArea")
            {
                if (this.ViewModel.ApplicationArea != null)
                {
                    this.ConnectToValueChangedEvents(true);
                }
            }

            if (allChanged || e.PropertyName == "Navigation")
            {
                if (this.ViewModel.Navigation != null)
                {
                    this.ViewModel.Navigation.NavigationElementActivated +=
                        this.HandleNavigationElementActivated;
                }
            }
        }

        /// <summary>
        /// Handles the view model property changing event.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Contains event data.</param>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            // Handlers are detached from the old areas before they are replaced; pairing this with
            // the changed handler stops handlers being attached twice.
            bool allChanging = string.IsNullOrEmpty(e.PropertyName);

            if (allChanging || e.PropertyName == "ApplicationArea")
            {
                if (this.ViewModel.ApplicationArea != null)
                {
                    this.ConnectToValueChangedEvents(false);
                }
            }

            if (allChanging || e.PropertyName == "Navigation")
            {
                if (this.ViewModel.Navigation != null)
                {
                    this.ViewModel.Navigation.NavigationElementActivated -=
                        this.HandleNavigationElementActivated;
                }
            }
        }
        #endregion


        #region Identity info

        /// <summary>
        /// Returns identity xml string
        /// </summary>
        internal string InitializeIdentityInfo()
        {
            // Returns null if the DTM is unavailable, the call fails, or the item is not a string.
            return this.GetItemFromDtm(IdentityInformation) as string;
        }

        #endregion

    }
}
