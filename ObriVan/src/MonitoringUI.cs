/*
 * Hosts a DTM user interface as a COM-visible ActiveX control whose content is driven by view
 * models. OnInitialize builds the view model and registers templates that pair view model types
 * with WinForms controls. It then fetches the layout and data set XML from the DTM's services,
 * maps them into view models and attaches the three areas. Later data sets arrive through
 * UpdateUI, which passes them to the control's synchronization context before mapping. ViewModel
 * is the shared state: it is null before OnInitialize and after OnPrepareToRelease, and the update
 * and release paths check it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Interop.dtmMANAGERSatellite_01;
using ObriVan.DtmIntegration;
using ObriVan.DtmIntegration.Mapping;
using ObriVan.DtmIntegration.XmlEntities;
using ObriVan.FdtActiveX;
using ObriVan.Views.MonitoringView;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ObriVan
{
    /// <summary>
    /// The user interface ActiveX control of the DTM: shows the first application view of the
    /// DTM's layout (captions, static texts, monitoring controls) with the DTM's data, an action
    /// area with a Close button and a status area. New data arrives through UpdateUI.
    /// </summary>
    [ComVisible(true)]
    [Guid(MyGuid)]
    [ProgId(MyProgId)]
    public class MonitoringUI : FdtActiveXImpl, IUpdateUI
    {
        /// <summary>
        /// COM registration identity; the ProgID is also handed to the base class and names the log
        /// source.
        /// </summary>
        private const string MyGuid = "034ffb1f-6842-42e4-9b12-ce9d1f8819ba";
        private const string MyProgId = "ObriVan.MonitoringUI";
        /// <summary>
        /// Item names passed to GetItem to read the layout description and the complete data set as
        /// XML.
        /// </summary>
        private const string ItemKeyLayoutDesc = "LayoutDescription";
        private const string ItemKeyDataSet = "CompleteDataSet";
        /// <summary>
        /// The UpdateUI reason that carries a new data set; calls with any other reason are
        /// ignored.
        /// </summary>
        private const int UpdateReasonUpdateViewData = 100;

        private readonly ApplicationArea _applicationArea;
        private readonly ActionArea _actionArea;
        private readonly PTKStatusArea _statusArea;
        private UiManager _uiManager;
        private TextResources _textResources;
        private ViewModelMapper _viewModelMapper;

        public MonitoringUI()
            : base(MyProgId)
        {
            // Added in this order, the bottom areas are docked first and the application area
            // fills the rest.
            _applicationArea = new ApplicationArea { Dock = DockStyle.Fill };
            _actionArea = new ActionArea { Dock = DockStyle.Bottom, Size = new System.Drawing.Size(755, 48) };
            _statusArea = new PTKStatusArea { Dock = DockStyle.Bottom, Size = new System.Drawing.Size(755, 25) };
            Controls.Add(_applicationArea);
            Controls.Add(_actionArea);
            Controls.Add(_statusArea);
            // The default size leaves 366 - 48 - 25 = 293 pixels of height for the application
            // area.
            Size = new System.Drawing.Size(755, 366);
        }

        /// <summary>
        /// Gets the view model; null before initialization and after release.
        /// </summary>
        public DtmUiViewModel ViewModel { get; private set; }

        #region IUpdateUI implementation

        /// <summary>
        /// Send runs SynchronizedUpdateUi through the control's synchronization context and returns
        /// only after it has finished, so the DTM's call waits for the mapping.
        /// </summary>
        void IUpdateUI.UpdateUI(int reason, object details)
        {
            SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details));
        }

        #endregion

        #region FdtActiveXImpl overrides

        protected override void OnInitialize()
        {
            // Created before the try block so the catch can still log with it.
            var logService = new LogService();
            logService.Initialize(LogLevel.All, MyProgId);
            ViewModel = new DtmUiViewModel { LogService = logService, StatusArea = new StatusAreaViewModel(), ActionArea = new ActionAreaViewModel() };
            _textResources = new TextResources(Dtm, logService);
            _viewModelMapper = new ViewModelMapper(ViewModel);
            _uiManager = new UiManager(this, ViewModel.HelpProvider, logService, Path.GetDirectoryName(GetType().Assembly.Location));
            // Templates tell the UI manager which WinForms control renders each view model type.
            // These cover the generic application view and the caption, static text and monitoring
            // controls.
            _uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            _uiManager.RegisterControlTemplate(new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());
            _uiManager.RegisterControlTemplate(new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());
            _uiManager.RegisterControlTemplate(new WinFormsControlTemplate<MonitoringControlViewModel, MonitoringControl>());

            try
            {
                // A Dtm without IDTMBaseServices fails this cast, and the failure is caught below
                // like any other startup error.
                var services = (IDTMBaseServices)Dtm;
                // Registered, the control receives the DTM's UpdateUI calls. Monitoring only
                // reads, so the data set is not locked.
                services.RegisterActiveXControl(ProgId, InvokeId, this, false);

                var deserializer = new XmlEntityDeserializer();
                // Only the application area of the layout is used; the action and status areas are
                // built in code.
                UiLayoutDescriptionInfo layout = deserializer.ReadUiLayoutDescriptionInfo((string)services.GetItem(ItemKeyLayoutDesc));
                _viewModelMapper.CreateApplicationAreaViewModel(layout.ApplicationArea);
                // The first data set is mapped here; later ones come through UpdateUI.
                MapViewData((string)services.GetItem(ItemKeyDataSet));
                ConfigureStatusArea(deserializer.ReadDtmStatusInfo(services.GetDTMInfo()));
                ConfigureActionArea();

                // The first view is shown; when there are no views, CurrentViewId is left as it
                // was.
                if (ViewModel.ApplicationArea.ApplicationViews.Count > 0)
                    ViewModel.ApplicationArea.CurrentViewId = ViewModel.ApplicationArea.ApplicationViews[0].ApplicationViewId;
                // The areas are attached last, once their view models are complete.
                _applicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
            catch (Exception ex)
            {
                // Startup failures are logged; the control stays open without content.
                logService.LogMessage(LogLevel.Error, "MonitoringUI.OnInitialize", ex.ToString());
            }
        }

        protected override void OnPrepareToRelease()
        {
            // Nothing is released when initialization never ran or release already happened, so a
            // second call does nothing.
            if (ViewModel == null)
                return;

            // Undoes the subscription made in ConfigureActionArea before the areas are detached.
            ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
            _applicationArea.ReleaseViewModelElement();
            _actionArea.ReleaseViewModelElement();
            _statusArea.ReleaseViewModelElement();
            _uiManager.Dispose();
            _uiManager = null;
            // Cleared last; SynchronizedUpdateUi then ignores any late update.
            ViewModel = null;
        }

        #endregion

        private void ConfigureStatusArea(DtmInfo dtmInfo)
        {
            // The state is compared case-insensitively with Online, and every other state is shown
            // as offline.
            bool online = string.Equals(dtmInfo.State, "Online", StringComparison.OrdinalIgnoreCase);
            StatusAreaViewModel status = ViewModel.StatusArea;
            status.ConnectionState = online ? ConnectionState.Online : ConnectionState.Offline;
            status.ConnectionStateText = _textResources.TranslateText(online ? DefaultStrings.SB_TEXT_CONNECTED : DefaultStrings.SB_TEXT_DISCONNECTED);
            status.DataSource = online ? DataSource.Online : DataSource.Offline;
            // Online shows device and data set as the source; offline shows the data set only.
            status.DataSourceText = _textResources.TranslateText(online ? DefaultStrings.SB_TEXT_DEVICE_AND_DATASET : DefaultStrings.SB_TEXT_DATASET);
            status.UserInfoVisible = false;
        }

        private void ConfigureActionArea()
        {
            // The single button is labeled Close but uses the Ok standard button ID; pressing it
            // reaches HandleActionAreaStandardButtonActivated.
            var closeButton = new ActionAreaStandardButtonViewModel { Text = _textResources.TranslateText(DefaultStrings.BTN_TEXT_CLOSE), ButtonId = StandardActionButtonId.Ok };
            ViewModel.ActionArea.SetStandardButtons(new[] { closeButton });
            ViewModel.ActionArea.StandardButtonActivated += HandleActionAreaStandardButtonActivated;
        }

        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            // The frame closes the window, which releases the control.
            ((IDTMBaseServices)Dtm).CloseRequest(InvokeId);
        }

        private void MapViewData(string viewDataXml)
        {
            // A null result, or one without control data, maps nothing and leaves the shown values
            // as they were.
            ViewDataInfo viewData = new XmlEntityDeserializer().ReadViewDataInfo(viewDataXml);
            if (viewData != null && viewData.ControlData != null)
                _viewModelMapper.MapControlData(viewData.ControlData);
        }

        private void SynchronizedUpdateUi(object state)
        {
            var args = (UpdateUiArgs)state;
            // Updates arriving before initialization or after release are ignored.
            if (ViewModel == null || ViewModel.ApplicationArea == null || args.Reason != UpdateReasonUpdateViewData || !(args.Details is string))
                return;

            // Only InvalidOperationException is logged here; other exceptions leave this method.
            try
            {
                MapViewData((string)args.Details);
            }
            catch (InvalidOperationException ex)
            {
                ViewModel.LogService.LogMessage(LogLevel.Error, "MonitoringUI.SynchronizedUpdateUi", ex.ToString());
            }
        }
    }
}
