/*
 * Hosts the offline parameter editor of a DTM as a WinForms ActiveX control. OnInitialize builds a
 * DtmUiViewModel, a MyDtmController and a UiManager, registers with the DTM, and binds the view
 * model's elements to the child areas laid out by InitializeComponent. User actions come back
 * through handlers: standard buttons apply, cancel or confirm through the controller, status
 * changes enable OK and Apply, and help requests resolve a help file. Frame updates arriving
 * through IUpdateUI run on the GUI thread. CheckPreparedtoRelease may prompt about pending edits
 * before OnPrepareToRelease detaches handlers and drops the view model, and GetProperty reports a
 * Dirty flag to the Cet frame.
 */
namespace PTKGenericOfflineUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using global::PTKGenericOfflineUI.common;
    using global::PTKGenericOfflineUI.DtmIntegration;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls;
    using global::SelmeRio.FdtActiveX;
    using global::CustomScreenInterface;
    using SchneiderElectric.Cet.FrameDtm;
    using SydaRio.DtmManager.DtmUi.Resources;
    using Interop.dtmMANAGERSatellite_01;


    /// <summary>
    /// The offline user interface ActiveX control of the DTM.
    /// Derived from the generic class FdtActiveXImpl.
    /// </summary>

    [ComVisible(true)]
    [Guid("a770adb0-80ec-4781-b609-f2f5b02edbb3")]
    [ProgId("PTKGenericOfflineUI.PTKGenericOfflineUI")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Event", Justification = "Framework defined event name.")]
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Framework defined event name.")]
    public partial class PTKGenericOfflineUI : FdtActiveXImpl, IUpdateUI, ICetDtmActiveX, ICetPropertyServer, ICetEventable
    {
        private const string MyGuid = "a770adb0-80ec-4781-b609-f2f5b02edbb3";
        /// <summary>
        /// Passed to the base constructor and used as the log source name in CreateLogService; it
        /// matches the ProgId attribute on the class.
        /// </summary>
        private const string MyProgId = "PTKGenericOfflineUI.PTKGenericOfflineUI";

        /// <summary>
        /// Disposed together with the control when it is not null; InitializeComponent does not
        /// assign it, so the null check in Dispose covers the unset case.
        /// </summary>
        private IContainer _components;
        private SIdentificationArea _identificationArea;
        private ActionArea _actionArea;
        /// <summary>
        /// Fills the space left by the docked areas and holds both the application area and the
        /// navigation area; the navigation part starts hidden and is toggled by the Navigation
        /// toolbar button.
        /// </summary>
        private AdvancedApplicationArea _advancedApplicationArea;
        private ToolStripButton _cmdEnableDisableNavigation;
        private ToolStripButton _cmdEnableDisableIdentification;
        private PTKStatusArea _statusArea;
        /// <summary>
        /// Result of RegisterActiveXControl in RegisterDtm. ConfigureStatusArea reads it to choose
        /// the data source shown, so RegisterDtm must run first. It stays false if the DTM lacks
        /// IDTMBaseServices or if registration throws.
        /// </summary>
        private bool _dataSetLocked;
        /// <summary>
        /// Carries the DTM-side work: apply, cancel, OK, translation and dialogs. It is created in
        /// OnInitialize and set to null in OnPrepareToRelease, and SynchronizedUpdateUi checks for
        /// null so that updates arriving after release are dropped.
        /// </summary>
        private MyDtmController _dtmController;
        /// <summary>
        /// Maps view model types to WinForms templates; it is created in OnInitialize and disposed
        /// in OnPrepareToRelease.
        /// </summary>
        private UiManager _uiManager;
        /// <summary>
        /// Set when the Cancel button runs CancelChanges. It is cleared by OK and by a parameter
        /// state change to Changed, and is consumed by CheckPreparedtoRelease.
        /// </summary>
        private bool isCancelPressed;

        /// <summary>
        /// Dispose resources.
        /// </summary>
        /// <param name="disposing">Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are disposed only on the explicit path; the base class is called
            // on both paths.
            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the toolbar and identification area are docked at the top, the status
        /// and action areas at the bottom, and the advanced application area fills the rest.
        /// Controls added later are docked first, so adding the fill area first lets it take only
        /// the space the other areas leave. The toolbar's starting states match the areas:
        /// Identification is checked and visible, while Navigation is unchecked and hidden.
        /// </summary>
        private void InitializeComponent()
        {
            _advancedApplicationArea = new AdvancedApplicationArea();
            _actionArea = new ActionArea();
            _statusArea = new PTKStatusArea();
            _identificationArea = new SIdentificationArea();
            ToolStrip toolStrip = new ToolStrip();
            _cmdEnableDisableNavigation = new ToolStripButton();
            _cmdEnableDisableIdentification = new ToolStripButton();
            SuspendLayout();
            // 
            // toolStrip: the two buttons show and hide the navigation and identification areas.
            // 
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] { _cmdEnableDisableNavigation, _cmdEnableDisableIdentification });
            toolStrip.Name = "toolStrip";
            _cmdEnableDisableNavigation.CheckOnClick = true;
            _cmdEnableDisableNavigation.Image = ToolbarResources.NavigationArea;
            _cmdEnableDisableNavigation.Name = "_cmdEnableDisableNavigation";
            _cmdEnableDisableNavigation.Text = "Navigation";
            _cmdEnableDisableNavigation.Click += _cmdEnableDisableNavigation_Click;
            _cmdEnableDisableIdentification.Checked = true;
            _cmdEnableDisableIdentification.CheckOnClick = true;
            _cmdEnableDisableIdentification.Image = ToolbarResources.IdentificationArea;
            _cmdEnableDisableIdentification.Name = "_cmdEnableDisableIdentification";
            _cmdEnableDisableIdentification.Text = "Identification";
            _cmdEnableDisableIdentification.Click += _cmdEnableDisableIdentification_Click;
            // 
            // _advancedApplicationArea
            // 
            _advancedApplicationArea.Dock = DockStyle.Fill;
            _advancedApplicationArea.Location = new System.Drawing.Point(0, 85);
            _advancedApplicationArea.Margin = new Padding(4);
            _advancedApplicationArea.Name = "_advancedApplicationArea";
            _advancedApplicationArea.NavigationAreaVisible = false;
            _advancedApplicationArea.Size = new System.Drawing.Size(755, 210);
            _advancedApplicationArea.TabIndex = 2;
            // 
            // _actionArea
            // 
            _actionArea.Dock = DockStyle.Bottom;
            _actionArea.Location = new System.Drawing.Point(0, 293);
            _actionArea.Name = "_actionArea";
            _actionArea.Size = new System.Drawing.Size(755, 48);
            _actionArea.TabIndex = 3;
            // 
            // _statusArea
            // 
            _statusArea.Dock = DockStyle.Bottom;
            _statusArea.Location = new System.Drawing.Point(0, 341);
            _statusArea.Margin = new Padding(4);
            _statusArea.Name = "_statusArea";
            _statusArea.Size = new System.Drawing.Size(755, 25);
            _statusArea.TabIndex = 4;
            _statusArea.TabStop = false;
            // 
            // _identificationArea
            // 
            _identificationArea.Dock = DockStyle.Top;
            _identificationArea.BackColor = Color.White;
            _identificationArea.CompanyLogoSizeMode = PictureBoxSizeMode.Zoom;
            _identificationArea.DevicePictureSizeMode = PictureBoxSizeMode.Zoom;
            _identificationArea.DtmSpecificArea = null;
            _identificationArea.Location = new System.Drawing.Point(0, 0);
            _identificationArea.Margin = new Padding(4);
            _identificationArea.Name = "_identificationArea";
            _identificationArea.Size = new System.Drawing.Size(740, 83);
            _identificationArea.TabIndex = 0;
            _identificationArea.TabStop = false;
            // 
            // PTKGenericOfflineUI
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(_advancedApplicationArea);
            Controls.Add(_actionArea);
            Controls.Add(_statusArea);
            Controls.Add(_identificationArea);
            Controls.Add(toolStrip);
            DoubleBuffered = true;
            Name = "PTKGenericOfflineUI";
            Size = new System.Drawing.Size(755, 366);
            ResumeLayout(false);
        }

        /// <summary>
        /// Notify Identification area.
        /// </summary>
        public event EventHandler NotifyIdentificationArea;

        /// <summary>
        /// Holds format strings for the Cet properties, keyed by name. InitializePrivateProperties
        /// fills it once with the Dirty entry that GetProperty formats, and a second call would
        /// throw on the duplicate key.
        /// </summary>
        private readonly Dictionary<string, string> privateProperties = new Dictionary<string, string>(5);

        /// <summary>
        /// Initializes a new instance of the <see cref="PTKGenericOfflineUI"/> class.
        /// </summary>
        public PTKGenericOfflineUI()
            : base(MyProgId)
        {
            // The child controls must exist before OnInitialize attaches view model elements to
            // them.
            InitializeComponent();
            // Repaints the whole control after each resize; ReleaseViewModel removes this handler
            // by building an equal delegate.
            SizeChanged += new EventHandler(PTKGenericOfflineUI_SizeChanged);
        }

        void PTKGenericOfflineUI_SizeChanged(object sender, EventArgs e)
        {
            Refresh();
        }
        /// <summary>
        /// Gets the view mode.
        /// </summary>
        /// <value>
        /// The view mode.
        /// </value>
        public DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets or sets the name of the small image.
        /// </summary>
        /// <value>
        /// The name of the small image.
        /// </value>
        public string SmallImage { get; set; }

        /// <summary>
        /// Gets or sets the name of the company image.
        /// </summary>
        /// <value>
        /// The name of the company image.
        /// </value>
        public string CompanyImage { get; set; }

        /// <summary>
        /// Gets or sets the profile path.
        /// </summary>
        /// <value>
        /// The profile path.
        /// </value>
        public string ProfilePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>
        /// The name of the product.
        /// </value>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the product description.
        /// </summary>
        /// <value>
        /// The product description.
        /// </value>
        public string ProductDescription { get; set; }

        /// <summary>
        /// Gets or sets the product specific line.
        /// </summary>
        /// <value>
        /// The product specific line.
        /// </value>
        public string ProductSpecificLine { get; set; }

        #region IUpdateUI implementation

        /// <summary>
        /// Update UI. Download identification and - if present - instance data to guarantee consistency with the
        /// data in the device.
        /// </summary>
        /// <param name="reason">Update reason.</param>
        /// <param name="details">Update details (optional).</param>
        void IUpdateUI.UpdateUI(int reason, object details)
        {
            //// do download and update UI in context of GUI thread

            SynchronizationContext.Send(SynchronizedUpdateUi, new global::PTKGenericOfflineUI.FdtActiveX.UpdateUiArgs(reason, details));
        }

        #endregion

        #region FdtActiveXImpl overrides

        /// <summary>
        /// Called when FdtActiveX is initialized. Lifecycle: Initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            // The order of these steps matters. RegisterDtm sets _dataSetLocked before
            // ConfigureStatusArea reads it. Both configure steps translate texts through the
            // controller, so the controller must already exist. AttachViewModel binds the areas
            // only after they are configured, and SetIdentificationAreaImage reads the application
            // views after the controller has built the layout from the DTM.
            try
            {
                // Logs at every level under MyProgId.
                LogService logService = CreateLogService();

                CreateViewModel(logService);

                // Needs ViewModel and its LogService, so it must follow CreateViewModel.
                CreateDtmController();

                // The last argument is the directory that holds this assembly's file.
                _uiManager = new UiManager(this, ViewModel.HelpProvider, ViewModel.LogService, System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));

                // Sets _dataSetLocked, which ConfigureStatusArea reads below.
                RegisterDtm();
                _dtmController.InitializeLayoutFromDtm();

                // Both configure calls use _dtmController.TranslateText for their visible texts.
                ConfigureStatusArea();
                ConfigureActionArea();

                // Binds each view model element that exists to its child area and starts listening
                // for replacements of those elements.
                AttachViewModel();
                // Application view templates and control templates are both registered with the UI
                // manager.
                RegisterViews();
                RegisterViewControls();

                _dtmController.UpdateDtmInfo();
                // Reads identity data from the first application view and raises
                // NotifyIdentificationArea.
                SetIdentificationAreaImage();
                SelectFirstNode();
                // Changes the UI culture of the thread running OnInitialize.
                SetOfflineUICulture();
                InitializePrivateProperties();

                _dtmController.ViewModel.StatusArea.PropertyChanged += StatusArea_PropertyChanged;
                // Returns quietly if the DTM or its frame does not provide the Cet interfaces.
                SubscribeActiveXForCET();
                }
            catch (Exception ex)
            {
                // Any failure during startup is logged and handed on to the frame's Init call, since
                // a partly initialized control would fail in its later handlers.
                ViewModel.LogService.LogMessage(LogLevel.Error, "OfflineUI.OnInitialize", ex.ToString());
                throw;
            }
        }

        private void StatusArea_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Called in order to prepare for release. This is called before checkPreparedToRelease(). Lifecycle : Disconnect() and Reset().
        /// </summary>
        protected override void OnPrepareToRelease()
        {
            // ViewModel is set to null at the end of this block, so a repeated call does nothing.
            if (ViewModel != null)
            {
             
                ReleaseViewModel();
                ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
                ViewModel.StatusArea.PropertyChanged -= HandleStatusAreaPropertyChanged;
                ViewModel.ActionControlClicked -= HandleViewModelActionControlClicked;

                // Disposed only after the child areas have released their elements in
                // ReleaseViewModel.
                _uiManager.Dispose();
                _uiManager = null;

                // With the controller null, any later SynchronizedUpdateUi call skips its work.
                _dtmController = null;

                ViewModel.HelpProvider.HelpRequest -= HandleHelpRequest;
                ViewModel = null;
            }
        }

        /// <summary>
        /// Called to check if the FdtActiveX has unapplied changes. Lifecycle: Disconnect() / Reset().
        /// </summary>
        /// <returns>True, if ready to receive preparetorelease command. Note that even if this method returns true, a race condition can occur where the instance changes between this check and release.</returns>
        public override bool CheckPreparedtoRelease()
        {
            // Cancel has already reverted the edits through CancelChanges, so closing after Cancel
            // must not ask again; without this early return the user would be prompted about
            // changes that no longer exist. The flag holds for this one close only, and edits made
            // after the Cancel clear it.
            if (isCancelPressed) // If CANCEL is pressed the application values have already been applied by calling cancelchanges()
            {
              isCancelPressed = false;
              return true;
            }

            // Only the first application view's state decides whether to prompt.
            if (ViewModel.ApplicationArea.ApplicationViews[0].State == ParameterState.Changed)
            {
                // ShowConfirmationDialog writes the pressed button into dialogResult, which is
                // then compared with WinForms DialogResult values.
                int dialogResult = 0;
                _dtmController.ShowConfirmationDialog(PrivateDialogMessageType.Quest, "Close Window", "The Application contains changed values. Do you want to accept the changes?", PrivateDialogMessageButtons.YesNoCancel, PrivateDialogMessageDefault.Button3, ref dialogResult);
                // Yes applies and No reverts, and both let the release go ahead; any other result,
                // including Cancel, keeps the control open by returning false.
                if (dialogResult == (int)DialogResult.Yes)
                {
                   _dtmController.ApplyChanges();
                   return true;
                }
                else if (dialogResult == (int)DialogResult.No)
                {
                    _dtmController.CancelChanges();
                    return true;
                }
                //Cancel
                return false;
            }
            // When there are no pending changes, release is allowed without a prompt.
            return true;
        }
        #endregion

        /// <summary>
        /// Creates the view model and wires the help and action-control handlers, which
        /// ReleaseViewModel and OnPrepareToRelease remove again.
        /// </summary>
        private void CreateViewModel(LogService logService)
        {
            ViewModel = new DtmUiViewModel();
            ViewModel.LogService = logService;
            ViewModel.HelpProvider.HelpRequest += HandleHelpRequest;
            ViewModel.AutoNavigate = true;
            ViewModel.AutoSetNavigationElementStates = true;
            ViewModel.ActionControlClicked += HandleViewModelActionControlClicked;
        }

        private void CreateDtmController()
        {
            // One TextResources instance is shared by the mapper and the controller, so both
            // translate through the same object.
            TextResources textResources = new TextResources(Dtm, ViewModel.LogService);

            MyViewModelMapper viewModelMapper = new MyViewModelMapper(ViewModel, textResources);

            // InvokeId from the base class is passed through to the controller.
            _dtmController = new MyDtmController(Dtm, ViewModel, viewModelMapper, textResources, InvokeId);
        }

        private LogService CreateLogService()
        {
            LogService logService = new LogService();
            logService.Initialize(LogLevel.All, MyProgId);
            return logService;
        }

        /// <summary>
        /// With CheckOnClick set, ToolStripButton toggles Checked before raising Click, so Checked
        /// already holds the new visibility here.
        /// </summary>
        private void _cmdEnableDisableIdentification_Click(object sender, EventArgs e)
        {
            // The as-cast means a sender that is not a button does not throw; in that case the
            // handler does nothing.
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                SetIdentificationAreaEnabledState(button.Checked);
            }
        }

        /// <summary>
        /// Same pattern as the identification button, applied to the navigation area.
        /// </summary>
        private void _cmdEnableDisableNavigation_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                SetNavigationEnabledState(button.Checked);
            }
        }

        /// <summary>
        /// Binds each view model element that is not null to its matching child area.
        /// </summary>
        private void AttachViewModel()
        {
            if (ViewModel == null)
            {
                throw new InvalidOperationException("The ViewModel property has not been initialized before the call to AttachViewModel().");
            }

            if (ViewModel.ApplicationArea != null)
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }

            if (ViewModel.Navigation != null)
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
                // Navigation is bound but hidden, matching the unchecked toolbar button set in
                // InitializeComponent.
                _advancedApplicationArea.NavigationArea.Visible = false;
            }

            if (ViewModel.ActionArea != null)
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }

            if (ViewModel.StatusArea != null)
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }

            if (ViewModel.IdentificationArea != null)
            {
                CreateIdentificationAreaViewModel();
            }

            // From here on, the two handlers release an element from its area before it changes
            // and attach the new element afterwards.
            ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        private void CreateIdentificationAreaViewModel()
        {
        }

        /// <summary>
        /// Undoes the wiring made in the constructor, CreateViewModel, ConfigureActionArea,
        /// ConfigureStatusArea and AttachViewModel, then releases each child area's element. The
        /// area fields are then set to null, so no handler that uses them may run after this point;
        /// the events that call those handlers were detached just above.
        /// </summary>
        private void ReleaseViewModel()
        {
            ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging -= HandleViewModelPropertyChanging;
            ViewModel.HelpProvider.HelpRequest -= HandleHelpRequest;
            ViewModel.ActionControlClicked -= HandleViewModelActionControlClicked;
            ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
            ViewModel.StatusArea.PropertyChanged -= HandleStatusAreaPropertyChanged;
            this.SizeChanged -= new EventHandler(PTKGenericOfflineUI_SizeChanged);

            _identificationArea.ReleaseViewModelElement();
            _actionArea.ReleaseViewModelElement();
            _statusArea.ReleaseViewModelElement();
            _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();

            _actionArea = null;
            _statusArea = null;
            _advancedApplicationArea = null;
        }

        /// <summary>
        /// The StandardButtons order built here is OK, Cancel, Apply.
        /// HandleActionAreaStandardButtonActivated relies on this order when it reads index 2 as
        /// the Apply button. OK and Apply start disabled, and HandleStatusAreaPropertyChanged
        /// enables them only while the parameter state is Changed.
        /// </summary>
        private void ConfigureActionArea()
        {


            var standardButtons = new List<ActionAreaStandardButtonViewModel>();

            ActionAreaStandardButtonViewModel okButton = new ActionAreaStandardButtonViewModel()
            {
                    Text = _dtmController.TranslateText(TextResources.OFFLINE_UI_ACTION_BUTTONS_OK_TEXT),
                ButtonId = StandardActionButtonId.Ok,
                Enabled = false
            };

            standardButtons.Add(okButton);

            ActionAreaStandardButtonViewModel cancelButton = new ActionAreaStandardButtonViewModel()
            {
                    Text = _dtmController.TranslateText(TextResources.OFFLINE_UI_ACTION_BUTTONS_CANCEL_TEXT),
                ButtonId = StandardActionButtonId.Cancel
            };

            standardButtons.Add(cancelButton);

            ActionAreaStandardButtonViewModel applyButton = new ActionAreaStandardButtonViewModel()
            {
                    Text = _dtmController.TranslateText(TextResources.OFFLINE_UI_ACTION_BUTTONS_APPLY_TEXT),
                ButtonId = StandardActionButtonId.Apply,
                Enabled = false
            };
            standardButtons.Add(applyButton);

            // A help button is shown in addition to the three standard buttons.
            ViewModel.ActionArea.ShowHelpButton = true;
            ViewModel.ActionArea.SetStandardButtons(standardButtons);
            // Button presses go to HandleActionAreaStandardButtonActivated; ReleaseViewModel
            // removes this handler.
            ViewModel.ActionArea.StandardButtonActivated += HandleActionAreaStandardButtonActivated;
        }

        /// <summary>
        /// A data set that registration reported as locked is shown as online instantiation,
        /// otherwise as offline instantiation. Diagnosis starts as not available, direct mode is
        /// off, and the instance data set state starts as different from offline.
        /// </summary>
        private void ConfigureStatusArea()
        {
            if (_dataSetLocked)
            {
                ViewModel.StatusArea.DataSource = DataSource.InstantiationOnline;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_DATA_SOURCE_INSTANTIATION_ONLINE_TEXT);
            }
            else
            {
                ViewModel.StatusArea.DataSource = DataSource.InstantiationOffline;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_DATA_SOURCE_INSTANTIATION_OFFLINE_TEXT);
            }

            ViewModel.StatusArea.DeviceDiagnosisStateVisible = true;
            ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.DataNotAvailable;
            ViewModel.StatusArea.DeviceDiagnosisStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_DIAGNOSIS_STATE_DATA_NOT_AVAILABLE_TEXT);

            ViewModel.StatusArea.DirectMode = false;
            ViewModel.StatusArea.DirectModeText = string.Empty;

            ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.ProjectDataSetDifferentFromOffline;
            ViewModel.StatusArea.InstanceDataSetStateText = "Device and Instance Data not Equal";
            ViewModel.AutoSetStatusAreaState = true;
            // HandleStatusAreaPropertyChanged keeps the parameter and connection texts, and the OK
            // and Apply buttons, in step with this status area.
            ViewModel.StatusArea.PropertyChanged += HandleStatusAreaPropertyChanged;

            ViewModel.StatusArea.UserInfoVisible = false;
        }

        /// <summary>
        /// A Dtm that does not implement IDTMBaseServices is skipped, which leaves _dataSetLocked
        /// false. A registration exception is logged but not rethrown, so initialization continues
        /// with the offline data source.
        /// </summary>
        private void RegisterDtm()
        {
            IDTMBaseServices service = Dtm as IDTMBaseServices;

            if (service != null)
            {
                try
                {
                    _dataSetLocked = service.RegisterActiveXControl(ProgId, InvokeId, this, true);
                }
                catch (Exception e)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "OfflineUI.RegisterDtm", e.ToString());
                }
            }
        }

        /// <summary>
        /// Each registration pairs a control view model type with the WinForms control that renders
        /// it; the last three bind the identity, configuration and process-data views defined in
        /// this assembly.
        /// </summary>
        private void RegisterViewControls()
        {
            _uiManager.RegisterControlTemplate<TextControlViewModel, FdtTextControl>(new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());
            _uiManager.RegisterControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>(new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());
            _uiManager.RegisterControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>(new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());
            _uiManager.RegisterControlTemplate<CaptionControlViewModel, FdtCaptionControl>(new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());
            _uiManager.RegisterControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>(new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());
            _uiManager.RegisterControlTemplate<ImageControlViewModel, FdtImageControl>(new WinFormsControlTemplate<ImageControlViewModel, FdtImageControl>());
            _uiManager.RegisterControlTemplate<OptionControlViewModel, FdtOptionControl>(new WinFormsControlTemplate<OptionControlViewModel, FdtOptionControl>());
            _uiManager.RegisterControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>(new WinFormsControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>());
            _uiManager.RegisterControlTemplate<ButtonControlViewModel, FdtButtonControl>(new WinFormsControlTemplate<ButtonControlViewModel, FdtButtonControl>());
            _uiManager.RegisterControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>(new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());
            _uiManager.RegisterControlTemplate<views.IdentityControlViewModel, PTKIdentificationView>(new WinFormsControlTemplate<views.IdentityControlViewModel, PTKIdentificationView>());
            _uiManager.RegisterControlTemplate<views.Configuration.ConfigurationControlViewModel, views.Configuration.PTKConfigurationView>(new WinFormsControlTemplate<views.Configuration.ConfigurationControlViewModel, views.Configuration.PTKConfigurationView>());
            _uiManager.RegisterControlTemplate<global::PTKGenericOfflineUI.Views.ProcessData.ProcessDataControlViewModel, global::PTKGenericOfflineUI.Views.ProcessData.ProcessDataControl>(new WinFormsControlTemplate<global::PTKGenericOfflineUI.Views.ProcessData.ProcessDataControlViewModel, Views.ProcessData.ProcessDataControl>());
        }

        /// <summary>
        /// Registers templates for plain and tabbed application views.
        /// </summary>
        private void RegisterViews()
        {
            _uiManager.RegisterApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            _uiManager.RegisterApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>(new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
        }

        /// <summary>
        /// Called with the toolbar button's Checked value.
        /// </summary>
        private void SetIdentificationAreaEnabledState(bool enabled)
        {
            _identificationArea.Visible = enabled;
        } 
        private void SetNavigationEnabledState(bool enabled)
        {
            _advancedApplicationArea.NavigationAreaVisible = enabled;
        }

        /// <summary>
        /// Gives the first root navigation element application view id "1" and activates it; when
        /// there is no navigation or no root element, nothing is selected.
        /// </summary>
        private void SelectFirstNode()
        {
            if (ViewModel.Navigation != null && ViewModel.Navigation.RootElements.Count > 0)
            {
                NavigationElementViewModel element = ViewModel.Navigation.RootElements[0];

                element.ApplicationViewId = "1";

                if (element != null)
                {
                    element.Activate();
                }
            }
        }

        /// <summary>
        /// Runs on the GUI thread through SynchronizationContext.Send from IUpdateUI.UpdateUI,
        /// which always passes an UpdateUiArgs, so the cast holds for that caller.
        /// </summary>
        private void SynchronizedUpdateUi(object args)
        {
            global::PTKGenericOfflineUI.FdtActiveX.UpdateUiArgs updateUiArgs = (global::PTKGenericOfflineUI.FdtActiveX.UpdateUiArgs)args;

            // After OnPrepareToRelease the controller is null and the update is dropped.
            if (_dtmController != null)
            {
                // Failures are logged and not rethrown to the caller of UpdateUI.
                try
                {
                    _dtmController.UpdateUi(updateUiArgs);
                }
                catch (Exception e)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "OfflineUI.SynchronizedUpdateUi", e.ToString());
                }
            }
        }

        /// <summary>
        /// Maps the pressed standard button's id to the matching controller call.
        /// </summary>
        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
             MyDtmController dtmController = _dtmController;

            switch (e.Id)
            {
                case StandardActionButtonId.Apply:
                    dtmController.ApplyChanges();
                    break;

                case StandardActionButtonId.Cancel:
                    // The flag is set before CancelChanges so that a close right after it skips
                    // the confirmation.
                    isCancelPressed = true;
                    dtmController.CancelChanges();
                    break;

                case StandardActionButtonId.Ok:
                    // Index 2 is Apply in the order ConfigureActionArea set up, and Apply is
                    // enabled only while the parameter state is Changed. So OK applies only when
                    // changes are pending, then always lets the controller finish through OnOk.
                    isCancelPressed = false;
                    if (ViewModel.ActionArea.StandardButtons[2].Enabled)
                    {
                        dtmController.ApplyChanges();
                    }
                    dtmController.OnOk();
                    break;
            }
        }

        /// <summary>
        /// Picks the help file and topic. The default file name is replaced by the part of
        /// HelpContextId before the first "::" whenever the id contains ".chm", for example
        /// "Foo.chm::topic.htm" gives "Foo.chm". The value from GetIsUnity then chooses between a
        /// help folder read from the registry and a folder next to the assembly.
        /// </summary>
        private void HandleHelpRequest(object sender, OnlineHelpRequestedEventArgs e)
        {
            string isUnity = _dtmController.GetIsUnity();

            string helpFileName = "PMESE.chm";

            if (e.HelpContextId.Contains(".chm"))
            {
                helpFileName = (e.HelpContextId.Split(new string[] { "::" }, StringSplitOptions.None))[0];
            }

            // The HelpPath value is read first under the 32-bit registry redirection node and then
            // under the native key; if neither value exists, no help is shown.
            if (isUnity == "Unity")
            {

                string helpPath = (string)(Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Schneider Electric\\Unity Pro XL\\ProductVersion0\\Install", "HelpPath", null));
                 
                if (helpPath != null)
                    {
                    // The file sits in a fixed subfolder of HelpPath. This branch passes the whole
                    // id as the topic, so "Foo.chm::topic.htm" is passed whole here, while the
                    // fallback branch below passes only "topic.htm".
                    helpPath = helpPath + "\\1033\\" + helpFileName;
                    ShowHelp(helpPath, e.HelpContextId);
                }
                else
                {
                     helpPath = (string)(Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Schneider Electric\\Unity Pro XL\\ProductVersion0\\Install", "HelpPath", null));

                        if (helpPath != null)
                    {
                        helpPath = helpPath + "\\1033\\" + helpFileName;

                        string[] helpId = e.HelpContextId.Split(new string[] { "::" }, StringSplitOptions.None);
                        // An id without "::" splits into a single part, which is then used as the
                        // topic.
                        if (helpId.Length >= 2)
                        {
                            ShowHelp(helpPath, helpId[1]);
                        }
                        else
                        {
                            ShowHelp(helpPath, helpId[0]);
                        }
                    }
                }
            }
            else
            {
                // For any other GetIsUnity value, the help file is looked up relative to the
                // assembly location and shown with the full HelpContextId.
                string helpPath = System.IO.Path.Combine(System.Reflection.Assembly.GetExecutingAssembly().Location, "../Help/" + helpFileName);

                if (helpPath != null)
                {
                    ShowHelp(helpPath, e.HelpContextId);
                }
            }
        }

        /// <summary>
        /// ParameterState changes set the translated state text and enable OK and Apply;
        /// ConnectionState changes set the connection and data-source texts. Any other property
        /// name is ignored.
        /// </summary>
        private void HandleStatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ParameterState")
            {
                ParameterState state = ViewModel.StatusArea.ParameterState;

                switch (state)
                {
                    case ParameterState.ParameterSetInvalid:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_PARAMETER_STATE_INVALID);
                        break;
                    case ParameterState.ParameterSetValid:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_PARAMETER_STATE_VALID);
                        break;
                    case ParameterState.Changed:
                        isCancelPressed = false;
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_PARAMETER_STATE_CHANGED);
                        break;
                    case ParameterState.Unchanged:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_PARAMETER_STATE_UNCHANGED);
                        break;
                    // A state without its own text, such as ChangedInValid, gets an empty text.
                    default:
                        ViewModel.StatusArea.ParameterStateText = string.Empty;
                        break;
                }

                // ChangedInValid does not count here, so OK and Apply stay disabled for an invalid
                // edit, while GetProperty still reports that state as dirty.
                bool enabled = ViewModel.StatusArea.ParameterState == ParameterState.Changed;

                foreach (ActionAreaStandardButtonViewModel m in ViewModel.ActionArea.StandardButtons)
                {
                    // only enable the Ok and Apply button if parameter set is dirty.
                    if (m.ButtonId == StandardActionButtonId.Ok || m.ButtonId == StandardActionButtonId.Apply)
                    {
                        m.Enabled = enabled;
                    }
                }
            }
            else if (e.PropertyName == "ConnectionState")
            {
                // update status text fields according to current connection state of device.
                ConnectionState connectionState = ViewModel.StatusArea.ConnectionState;
                // The data-source text is first set to online instantiation. The Online branch
                // replaces it, the Offline branch writes the same text again, and any other
                // connection state keeps it.
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_DATA_SOURCE_INSTANTIATION_ONLINE_TEXT);
                if (connectionState == ConnectionState.Online)
                {
                    ViewModel.StatusArea.ConnectionStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_CONNECTION_STATE_ONLINE);
                    ViewModel.StatusArea.DataSource = DataSource.AccessOnlineLiveDevice;
                    ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_DATA_SOURCE_ACCESS_ONLINE_TEXT);
                }
                else if (connectionState == ConnectionState.Offline)
                {
                    ViewModel.StatusArea.ConnectionStateText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_CONNECTION_STATE_OFFLINE);
                    ViewModel.StatusArea.DataSource = DataSource.InstantiationOnline;
                    ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextResources.OFFLINE_UI_STATUS_DATA_SOURCE_INSTANTIATION_ONLINE_TEXT);
                }
            }
        }

        private void HandleViewModelActionControlClicked(object sender, ActionControlClickedEventArgs e)
        {
        }

        /// <summary>
        /// Attaches a replaced element to its area. A null or empty property name means every
        /// element may have changed, so every area is attached again.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool isEmpty = string.IsNullOrEmpty(e.PropertyName);

            if (isEmpty || e.PropertyName == "ApplicationArea")
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }

            if (isEmpty || e.PropertyName == "Navigation")
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
            }

            if (isEmpty || e.PropertyName == "ActionArea")
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }

            if (isEmpty || e.PropertyName == "StatusArea")
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
        }

        /// <summary>
        /// Runs before the change and is the counterpart of HandleViewModelPropertyChanged: it
        /// releases the old element from its area before the new one is attached.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            bool isEmpty = string.IsNullOrEmpty(e.PropertyName);

            if (isEmpty || e.PropertyName == "ApplicationArea")
            {
                _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
            }

            if (isEmpty || e.PropertyName == "Navigation")
            {
                _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            }

            if (isEmpty || e.PropertyName == "ActionArea")
            {
                _actionArea.ReleaseViewModelElement();
            }

            if (isEmpty || e.PropertyName == "StatusArea")
            {
                _statusArea.ReleaseViewModelElement();
            }
        }
        private void SetOfflineUICulture()
        {
          //set proper culture for UI
            String isoCultureName = _dtmController.GetOfflineUICultureFromDtm();
            // An empty culture name from the device falls back to en-US; a name the runtime does
            // not know throws CultureNotFoundException, which OnInitialize logs and hands on.
            System.Threading.Thread.CurrentThread.CurrentUICulture = (isoCultureName.Length == 0)
                                                                     ? new System.Globalization.CultureInfo("en-US")
                                                                     : new System.Globalization.CultureInfo(isoCultureName);
        }

        private void InitializePrivateProperties()
        {
            // The stored resource string is used as a format that GetProperty fills with "true" or
            // "false".
            privateProperties.Add("Dirty", Properties.Resources.Setting_DirtyPropertyXmlBuffer);
        }
          
        /// <summary>
        /// Registers this control with the Cet frame through the DTM. Each missing link ends the
        /// call without error: no ICetDtmCore, no frame, or no DTM id. A failing GetCetFrame is
        /// only written to the trace.
        /// </summary>
        public void SubscribeActiveXForCET()
        {
            ICetDtmCore cetDtmCore = Dtm as ICetDtmCore;
            if (cetDtmCore == null)
            {
                return;
            }
            ICetFrame cetFrame = null;
            try
            {
                cetFrame = 
                cetDtmCore.GetCetFrame();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
            if (cetFrame == null)
            {
                return;
            }
            string dtmId = cetDtmCore.GetDtmID();
            if (dtmId == null)
            {
                return;
            }
            string dllName;
            ICetFrameActiveXPresenter pres;
            // Passes this control to the frame together with the DTM id and the id "1".
            cetFrame.GetActiveXPresenter(dtmId, "1", this, out dllName, out pres);
        }

        /// <summary>
        /// Parses the IdentityValue XML of the first control tagged TAG_Identity in the first
        /// application view and copies DeviceInfo attributes into the image and product properties.
        /// It then raises NotifyIdentificationArea so that listeners can read them. By the code,
        /// SmallImage receives ImageLarge, ProductDescription receives DeviceFamily, and
        /// ProductSpecificLine receives MajorMinorVersion.
        /// </summary>
        private void SetIdentificationAreaImage()
        {
            // Display small image in IdentificationArea

            if (ViewModel.ApplicationArea.ApplicationViews.Count != 0)
            {
                ApplicationViewBaseViewModel view = ViewModel.ApplicationArea.ApplicationViews[0];
                ControlViewModel[] identityCtrl = view.FindControlsByTag("TAG_Identity");
                if (identityCtrl != null && identityCtrl.Length != 0)
                {
                    ControlViewModel ctrl = identityCtrl[0];
                    if (ctrl != null)
                    {
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // With a null XmlResolver, LoadXml resolves no external entities or DTDs.
                        xmlDoc.XmlResolver = null;
                        // A control of another type, a missing DeviceInfo node or a missing
                        // attribute throws; OnInitialize then logs and rethrows the exception.
                        xmlDoc.LoadXml((ctrl as global::PTKGenericOfflineUI.views.IdentityControlViewModel).IdentityValue);

                        System.Xml.XmlNode xmlDeviceInfo = xmlDoc.SelectSingleNode(@"/Identity/DeviceInfo");
                        SmallImage = xmlDeviceInfo.Attributes["ImageLarge"].Value;
                        CompanyImage=xmlDeviceInfo.Attributes["CompanyLogo"].Value;
                        ProfilePath=xmlDeviceInfo.Attributes["DDXMLFilePath"].Value;
                        ProductName=xmlDeviceInfo.Attributes["ProductName"].Value;
                        ProductDescription=xmlDeviceInfo.Attributes["DeviceFamily"].Value;
                        ProductSpecificLine=xmlDeviceInfo.Attributes["MajorMinorVersion"].Value;

                        if (NotifyIdentificationArea != null)
                        {
                            // The sender is this control and the event args are null.
                            NotifyIdentificationArea(this, null);
                        }                        
                    }
                   
                }
            
            }
        }
      
    

        
        /// <summary>
        /// Sends an event to the target.
        /// </summary>
        /// <param name="sourceID">ID of the source object of this event handling.</param>
        /// <param name="eventID">Name of the event.</param>
        /// <param name="value">Event-specific send parameters.</param>
        /// <returns>Returns a SchneiderElectric.Cet.FrameDtm.CetErrors Enumeration object indicating the results of this method.
        /// Can be errorOK if the event was accepted, errorEVENT_FAILURE if a general failure condition, or
        /// errorNOT_SUPPORTED if the event is not implemented.</returns>
        public int Event(string sourceID, string eventID, string value)
        {

            // Every event is accepted with errorOK and otherwise ignored.
            return (int)SchneiderElectric.Cet.FrameDtm.CetErrors.errorOK;
        }

        /// <summary>
        /// Get the property value of the given property.
        /// </summary>
        /// <param name="propID">The name of the property requested.
        /// This must be one of the properties returned by getPropertyKeyCollection.</param>
        /// <param name="value">The current value of this property.</param>
        /// <returns>Returns a SchneiderElectric.Cet.FrameDtm.CetErrors Enumeration object indicating the results of this method.
        /// Can be errorOK if successful, errorPROPERTY_NOT_SUPPORTED if the propID
        /// parameter value specifies a property not defined by this DTM, or NOT_SUPPORTED if the Dirty property is not supported.</returns>
        public int GetProperty(string propID, out string value)
        {
            // Only Dirty is supported. For example, state Changed or ChangedInValid fills the
            // stored format with "true", and any other state fills it with "false".
            if (propID == "Dirty")
            {
                bool bDirty = (ViewModel.StatusArea.ParameterState == ParameterState.Changed || ViewModel.StatusArea.ParameterState ==ParameterState.ChangedInValid);
                value = String.Format(privateProperties[propID], bDirty ? "true" : "false");
                return (int)SchneiderElectric.Cet.FrameDtm.CetErrors.errorOK;
            }
            // For an unsupported id, value is set to null before errorNOT_SUPPORTED is returned.
            value = null;
            return (int)SchneiderElectric.Cet.FrameDtm.CetErrors.errorNOT_SUPPORTED;
        }

        /// <summary>
        /// Subscribing to receive event from the DTM.
        /// </summary>
        /// <param name="targetID">The ID of the object for which the property is defined. For a DTM this is "".</param>
        /// <param name="propID">DTP property identifier.</param>
        /// <param name="target">The SchneiderElectric_Cet.CetFrame_DTM object that subscribes.</param>
        /// <returns>Returns a SchneiderElectric.Cet.FrameDtm.CetErrors Enumeration object indicating the results of this method.
        /// Can be errorOK if subscribing was successful, errorPROPERTY_NOT_SUPPORTED if the propID
        /// parameter value specifies a property not defined by this DTM, and NOT_SUPPORTED if the Dirty property is not supported.</returns>
        public int Subscribe(string targetID, string propID, ICetEventable target)
        {
            // Subscriptions are refused for every target and property.
            return (int)SchneiderElectric.Cet.FrameDtm.CetErrors.errorNOT_SUPPORTED;
        }

        /// <summary>
        /// Unsubscribing to receive event from the DTM.
        /// </summary>
        /// <param name="targetID">The ID of the object for which the property is defined. For a DTM this is "".</param>
        /// <param name="propID">DTP property identifier.</param>
        /// <returns>Returns a SchneiderElectric.Cet.FrameDtm.CetErrors Enumeration object indicating the results of this method.
        /// Can be errorOK if subscribing was successful, errorPROPERTY_NOT_SUPPORTED if the propID
        /// parameter value specifies a property not defined by this DTM, and NOT_SUPPORTED if the Dirty property is not supported.</returns>
        public int Unsubscribe(string targetID, string propID)
        {
            return (int)SchneiderElectric.Cet.FrameDtm.CetErrors.errorNOT_SUPPORTED;
        }
    }
}
