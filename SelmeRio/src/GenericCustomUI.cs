/*
 * Hosts a device DTM's user interface as a COM-visible WinForms control. OnInitialize builds a log
 * service, a DtmUiViewModel and a MyDtmController, registers the control with the DTM and lets the
 * controller lay out and fill the view model. It then binds the identification, navigation,
 * application, action and status areas to the matching view model parts and registers control and
 * view templates with a UiManager. UpdateUI calls from the DTM are marshalled through
 * SynchronizationContext to the controller, while button, help and status events are routed
 * through handlers. OnPrepareToRelease removes the subscriptions and drops the controller, manager
 * and view model.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Jigfdt.Fdt100;
using SelmeRio.FdtActiveX;
using Interop.dtmMANAGERSatellite_01;
using SelmeRio.Common;
using SelmeRio.DtmIntegration;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Threading;

namespace SelmeRio
{
    /// <summary>
    /// Both attributes read the constants below, so the COM class identity and the ProgId handed to
    /// the base constructor stay in step.
    /// </summary>
    [ProgId(MyProgId), ComVisible(true), Guid(MyGuid)]
    public class GenericCustomUI : FdtActiveXImpl, IUpdateUI
    {
        #region Private Members

        /// <summary>
        /// Only used by the Guid attribute above; it fixes the identity under which COM clients
        /// create this control.
        /// </summary>
        private const string MyGuid = "0727c502-5315-48a9-a195-9c3dc62ef101";
        /// <summary>
        /// Used three times: as the COM ProgId, as the base constructor argument, and as the name
        /// the log service is initialized with.
        /// </summary>
        private const string MyProgId = "SelmeRio.GenericCustomUI";
        /// <summary>
        /// Set from the return value of RegisterActiveXControl in RegisterDtm and read once by
        /// ConfigureStatusArea, which runs after RegisterDtm. It stays false if the DTM does not
        /// offer IDTMBaseServices or registration throws, and the status area then shows the Device
        /// data source.
        /// </summary>
        private bool _dataSetLocked = false;


        /// <summary>
        /// Created in CreateDtmController and set to null in OnPrepareToRelease;
        /// SynchronizedUpdateUi is the only user here that checks it for null first.
        /// </summary>
        private MyDtmController _dtmController;
        private UiManager _uiManager;
        /// <summary>
        /// Filled from InitializeIdentityInfo during OnInitialize, before
        /// SetIdentificationAreaImage parses it as XML.
        /// </summary>
        private string IdentityXml = "";
        #endregion

    #region Components
        #region Component Designer generated code

        /// <summary>
        /// Disposes the component container only on an explicit Dispose, not from a finalizer, and
        /// always forwards to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dock layout depends on the order of Controls.Add: WinForms docks the last added control
        /// first. The identification area (added last) takes the top 83 pixels, the status area
        /// takes the bottom 25, and the action area takes 48 above it. The application area fills
        /// the remaining 210, so 83 + 210 + 48 + 25 = 366, the control height.
        /// </summary>
        private void InitializeComponent()
        {
            this._advancedApplicationArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.AdvancedApplicationArea();
            this._actionArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.ActionArea();
            this._statusArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.PTKStatusArea();
            this._identificationArea = new SelmeRio.Common.SIdentificationArea();
            this.SuspendLayout();
            // 
            // _advancedApplicationArea
            // 
            this._advancedApplicationArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this._advancedApplicationArea.Location = new System.Drawing.Point(0, 83);
            this._advancedApplicationArea.Name = "_advancedApplicationArea";
            this._advancedApplicationArea.NavigationAreaVisible = true;
            this._advancedApplicationArea.Size = new System.Drawing.Size(755, 210);
            this._advancedApplicationArea.TabIndex = 2;
            // 
            // _actionArea
            // 
            this._actionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._actionArea.Location = new System.Drawing.Point(0, 293);
            this._actionArea.Name = "_actionArea";
            this._actionArea.Size = new System.Drawing.Size(755, 48);
            this._actionArea.TabIndex = 3;
            // 
            // _statusArea
            // 
            this._statusArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._statusArea.Location = new System.Drawing.Point(0, 341);
            this._statusArea.Name = "_statusArea";
            this._statusArea.Size = new System.Drawing.Size(755, 25);
            this._statusArea.TabIndex = 4;
            this._statusArea.TabStop = false;
            // 
            // _identificationArea
            // 
            this._identificationArea.BackColor = System.Drawing.SystemColors.Window;
            this._identificationArea.CompanyLogoSizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._identificationArea.DevicePictureSizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._identificationArea.Dock = System.Windows.Forms.DockStyle.Top;
            this._identificationArea.DtmSpecificArea = null;
            this._identificationArea.Location = new System.Drawing.Point(0, 0);
            this._identificationArea.Name = "_identificationArea";
            this._identificationArea.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this._identificationArea.Size = new System.Drawing.Size(755, 83);
            this._identificationArea.TabIndex = 0;
            this._identificationArea.TabStop = false;
            // 
            // GenericCustomUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._advancedApplicationArea);
            this.Controls.Add(this._actionArea);
            this.Controls.Add(this._statusArea);
            this.Controls.Add(this._identificationArea);
            this.Name = "GenericCustomUI";
            this.Size = new System.Drawing.Size(755, 366);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer _components;
        /// <summary>
        /// The four child areas are bound to the view model parts in AttachViewModel and unbound in
        /// ReleaseViewModel and HandleViewModelPropertyChanging.
        /// </summary>
        private SIdentificationArea _identificationArea;
        private PTKStatusArea _statusArea;
        private ActionArea _actionArea;
        private AdvancedApplicationArea _advancedApplicationArea;
    #endregion

        #region New events

         /// <summary>
         /// Raised with null event args each time SetIdentificationAreaImage has filled the
         /// identity properties, which can happen twice in one call. Subscribers read SmallImage,
         /// CompanyImage and the other properties from the sender.
         /// </summary>
         public event EventHandler NotifyIdentificationArea;

        #endregion

        #region constructor
        /// <summary>
        /// Constructs a new instance of the <see cref="GenericCustomUI"/> class.
        /// </summary>
        public GenericCustomUI() : base(MyProgId)
        {
            // Only the WinForms layout is built here; the view model, controller and bindings are
            // created later in OnInitialize.
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the instance of the view model currently used.
        /// </summary>
        public DtmUiViewModel ViewModel
        {
            // Assigned in CreateViewModel and reset to null at the end of OnPrepareToRelease, so
            // it is null before initialization and after release.
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Implements the IUpdateUI Interface.
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="details"></param>
        void IUpdateUI.UpdateUI(int reason, object details)
        {
            // Send runs SynchronizedUpdateUi synchronously on the captured context, so the DTM
            // caller waits until the controller has processed the update on the UI thread.
            SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details));
        }

        /// <summary>
        /// Provides access to the online UI.
        /// </summary>
        public MyDtmController GetOnlineUIController()
        {
            // Returns null before OnInitialize has run and after OnPrepareToRelease.
            return _dtmController;
        }

        /// <summary>
        /// Creates and initializes the view model.
        /// </summary>
        protected override void OnInitialize()
        {
            // The order matters. The view model needs the log service, and the controller and
            // UiManager need the view model. RegisterDtm must precede ConfigureStatusArea because
            // it sets _dataSetLocked. TranslateText needs the controller before the action and
            // status areas are configured. The layout must exist before it is attached, and
            // SetIdentificationAreaImage needs IdentityXml. An exception skips every later step
            // and is only logged.
            try
            {
                LogService logService = CreateLogService();
                CreateViewModel(logService);
                CreateDtmController();
                // The UiManager is given the folder containing the executing assembly.
                _uiManager = new UiManager(this, ViewModel.HelpProvider, ViewModel.LogService, Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
                RegisterDtm();
                _dtmController.InitializeLayoutFromDtm();
                IdentityXml =_dtmController.InitializeIdentityInfo();
                ConfigureStatusArea();
                ConfigureActionArea();
                AttachViewModel();
                RegisterViews();
                RegisterViewControls();
                _dtmController.UpdateDtmInfo();
                SetIdentificationAreaImage();
                SelectFirstNode();
            }
            catch (Exception ex)
            {
                ViewModel.LogService.LogMessage(LogLevel.Error, "GenericCustomUI.OnInitialize", ex.ToString());
            }
        }

        /// <summary>
        /// These six properties are written only by SetIdentificationAreaImage, and the names do
        /// not match the sources. SmallImage holds the ImageLarge attribute, ProductDescription
        /// holds DeviceFamily and ProductSpecificLine holds MajorMinorVersion.
        /// </summary>
        public string SmallImage { get; set; }
        public string CompanyImage { get; set; }
        public string ProfilePath { get; set; }

        public string ProductName { get; set; }

        public string ProductDescription { get; set; }

        public string ProductSpecificLine { get; set; }
        #region Private methods

        /// <summary>
        /// Reads identity data from up to two sources, in order. The first is the IdentityXml
        /// document, whose ViewData/ControlData value attribute itself contains an XML document.
        /// The second is the first TAG_Identity control of the first application view, parsed from
        /// its ToString text. When both exist, the second overwrites the properties and the event
        /// fires twice. Every attribute read must be present, otherwise the Value access throws and
        /// OnInitialize logs it, skipping SelectFirstNode.
        /// </summary>
        private void SetIdentificationAreaImage()
        {
           

            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver keeps XmlDocument from fetching external DTDs or entities referenced
            // by the identity XML.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(IdentityXml);
            if (xmlDocument.DocumentElement != null)
            {
                // The path is relative to the document node, so the root element must be ViewData.
                // For example, <ViewData><ControlData value="&lt;Identity&gt;&lt;DeviceInfo
                // .../&gt;&lt;/Identity&gt;"/></ViewData> yields the escaped inner document.
                XmlNode controlDataNode = xmlDocument.SelectSingleNode("ViewData/ControlData");
                if (controlDataNode != null)
                {
                    string textControlValue = controlDataNode.Attributes["value"].Value;
                    XmlDocument xmlDocID = new XmlDocument();
                    xmlDocID.XmlResolver = null;
                    // The attribute text is parsed as a second, independent XML document whose
                    // root must be Identity.
                    xmlDocID.LoadXml(textControlValue);
                    XmlNode deviceIDNode = xmlDocID.SelectSingleNode("Identity/DeviceInfo");
                    if (deviceIDNode != null)
                    {
                        SmallImage = deviceIDNode.Attributes["ImageLarge"].Value;
                        CompanyImage = deviceIDNode.Attributes["CompanyLogo"].Value;
                        ProfilePath = deviceIDNode.Attributes["DDXMLFilePath"].Value;
                        ProductName = deviceIDNode.Attributes["ProductName"].Value;
                        ProductDescription = deviceIDNode.Attributes["DeviceFamily"].Value;
                        ProductSpecificLine = deviceIDNode.Attributes["MajorMinorVersion"].Value;
                    

                            // The null check avoids invoking the event when no handler is
                            // attached.
                            if (NotifyIdentificationArea != null)
                            {
                                NotifyIdentificationArea(this, null);
                            }
                        
                    }

                }
            }




            // ViewModel.ApplicationArea is dereferenced without a check here; AttachViewModel has
            // already treated it as optional.
            if (ViewModel.ApplicationArea.ApplicationViews.Count > 0)
            {
                ApplicationViewBaseViewModel mainView = ViewModel.ApplicationArea.ApplicationViews[0];
                ControlViewModel[] identityControls = mainView.FindControlsByTag("TAG_Identity");
                if (identityControls != null)
                {
                    if (identityControls.Length > 0)
                    {
                        ControlViewModel identityControl = identityControls[0];
                        if (identityControl != null)
                        {
                            XmlDocument xmlDocID = new XmlDocument();
                            xmlDocID.XmlResolver = null;
                            // The identity control's string form is expected to be an XML document
                            // with an Identity root.
                            xmlDocID.LoadXml(identityControl.ToString());
                            XmlNode deviceIDNode = xmlDocID.SelectSingleNode("/Identity/DeviceInfo");
                            SmallImage = deviceIDNode.Attributes["ImageLarge"].Value;
                            CompanyImage = deviceIDNode.Attributes["CompanyLogo"].Value;
                            ProfilePath = deviceIDNode.Attributes["DDXMLFilePath"].Value;
                            ProductName = deviceIDNode.Attributes["ProductName"].Value;
                            ProductDescription = deviceIDNode.Attributes["DeviceFamily"].Value;
                            ProductSpecificLine = deviceIDNode.Attributes["MajorMinorVersion"].Value;

                            if (NotifyIdentificationArea != null)
                            {
                                NotifyIdentificationArea(this, null);
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Releases the view model.
        /// </summary>
        protected override void OnPrepareToRelease()
        {
            // The null check makes a second call a no-op, because ViewModel is cleared last.
            // Controls are released before the handlers are removed, and ViewModel must stay set
            // until the HelpProvider unsubscription just before it is cleared.
            if (ViewModel != null)
            {
                ReleaseViewModel();
                ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
                ViewModel.StatusArea.PropertyChanged -= HandleStatusAreaPropertyChanged;
                ViewModel.ActionControlClicked -= HandleViewModelActionControlClicked;
                _uiManager.Dispose();
                _uiManager = null;
                _dtmController = null;
                ViewModel.HelpProvider.HelpRequest -= HandleHelpRequest;
                ViewModel = null;
            }
        }
        

        /// <summary>
        /// The help and action-control subscriptions made here are the ones OnPrepareToRelease
        /// removes.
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


        /// <summary>
        /// The same TextResources instance is shared by the mapper and the controller, so both
        /// translate texts identically. Dtm, InvokeId, AssemblyInfo, ClassName and FunctionID are
        /// base-class values, not members declared in this class.
        /// </summary>
        private void CreateDtmController()
        {
            DtmIntegration.TextResources textResources = new SelmeRio.DtmIntegration.TextResources(
                Dtm,
                ViewModel.LogService);

            MyViewModelMapper viewModelMapper = new MyViewModelMapper(
                ViewModel,
                textResources);

            _dtmController = new MyDtmController(
                Dtm,
                ViewModel,
                viewModelMapper,
                textResources,
                InvokeId);

             _dtmController.AssemblytoLoad = AssemblyInfo;
             _dtmController.ClassNameInfo = ClassName;
             _dtmController.FunctionID = FunctionID;

        }

        /// <summary>
        /// Logging is enabled at every level, under the name MyProgId.
        /// </summary>
        private LogService CreateLogService()
        {
            LogService logService = new LogService();
            logService.Initialize(LogLevel.All, MyProgId);
            return logService;
        }



        #region Event Handlers

        /// <summary>
        /// The identification area is visible exactly while the toolbar button is checked; senders
        /// that are not ToolStripButtons are ignored.
        /// </summary>
        private void _cmdEnableDisableIdentification_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                this.SetIdentificationAreaEnabledState(button.Checked);
            }
        }

        /// <summary>
        /// The navigation area is visible exactly while the toolbar button is checked, using the
        /// same pattern as the identification toggle.
        /// </summary>
        private void _cmdEnableDisableNavigation_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                this.SetNavigationEnabledState(button.Checked);
            }
        }

        /// <summary>
        /// Throws if called before CreateViewModel. Each area is bound only when its view model
        /// part exists. The two property subscriptions at the end let later replacement of a part
        /// release and rebind the matching area.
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
                // The navigation area is hidden so that no navigation away from this screen is possible.
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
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
                _identificationArea.AttachViewModelElement(ViewModel.IdentificationArea);
            }

            // Together with PropertyChanging these keep the WinForms areas pointed at the current
            // view model parts. The identification area is not rebound by these handlers.
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HandleViewModelPropertyChanged);
            ViewModel.PropertyChanging += new System.EventHandler<ViewModelElementPropertyChangingEventArgs>(HandleViewModelPropertyChanging);
        }

        /// <summary>
        /// Unsubscribing first prevents the property handlers from rebinding areas while they are
        /// being released.
        /// </summary>
        private void ReleaseViewModel()
        {
            ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging -= HandleViewModelPropertyChanging;
            _identificationArea.ReleaseViewModelElement();
            _actionArea.ReleaseViewModelElement();
            _statusArea.ReleaseViewModelElement();
            _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
        }

        /// <summary>
        /// Button captions come from the controller's text translation, so this must run after
        /// CreateDtmController. Only the list passed to SetStandardButtons reaches the action area,
        /// and activations are routed to HandleActionAreaStandardButtonActivated.
        /// </summary>
        private void ConfigureActionArea()
        {
            List<ActionAreaStandardButtonViewModel> standardButtons = new List<ActionAreaStandardButtonViewModel>();
            
            ActionAreaStandardButtonViewModel okButton = new ActionAreaStandardButtonViewModel();
            okButton.Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_OK);
            okButton.ButtonId = StandardActionButtonId.Ok;
            // OK, Cancel and Apply are shown and enabled (no parameter control of this screen
            // changes the parameter state). Load and Download are not shown.
            standardButtons.Add(okButton);
            
            ActionAreaStandardButtonViewModel cancelButton = new ActionAreaStandardButtonViewModel();
            cancelButton.Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_CANCEL);
            cancelButton.ButtonId = StandardActionButtonId.Cancel;
            standardButtons.Add(cancelButton);
            
            ActionAreaStandardButtonViewModel applyButton = new ActionAreaStandardButtonViewModel();
            applyButton.Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_APPLY);
            applyButton.ButtonId = StandardActionButtonId.Apply;
            standardButtons.Add(applyButton);
            
            ActionAreaStandardButtonViewModel readButton = new ActionAreaStandardButtonViewModel();
            readButton.Text = _dtmController.TranslateText(41);
            readButton.ButtonId = StandardActionButtonId.Load;
            
            ActionAreaStandardButtonViewModel writeButton = new ActionAreaStandardButtonViewModel();
            writeButton.Text = _dtmController.TranslateText(42);
            writeButton.ButtonId = StandardActionButtonId.Download;
            writeButton.Enabled = false;
            
            this.ViewModel.ActionArea.ShowHelpButton = true;
            this.ViewModel.ActionArea.SetStandardButtons(standardButtons);
            this.ViewModel.ActionArea.StandardButtonActivated += HandleActionAreaStandardButtonActivated;
        }

        /// <summary>
        /// The initial data source follows the RegisterDtm result. For example, a true
        /// _dataSetLocked shows DataSource.Dtm with translated text 10, and false shows
        /// DataSource.Device with text 11. HandleStatusAreaPropertyChanged later overrides these on
        /// connection changes.
        /// </summary>
        private void ConfigureStatusArea()
        {
            if (_dataSetLocked)
            {
                ViewModel.StatusArea.DataSource = SydaRio.DtmManager.DtmUi.ViewModel.DataSource.Dtm;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(10);
            }
            else
            {
                ViewModel.StatusArea.DataSource = SydaRio.DtmManager.DtmUi.ViewModel.DataSource.Device;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(11);
            }

            ViewModel.StatusArea.DeviceDiagnosisStateVisible = true;
            ViewModel.StatusArea.DeviceDiagnosisState = SydaRio.DtmManager.DtmUi.ViewModel.DeviceDiagnosisState.None;
            ViewModel.StatusArea.DeviceDiagnosisStateText = _dtmController.TranslateText(DefaultStrings.SB_TIPTEXT_DIAGNOSIS_DEACTIVATED);
            ViewModel.StatusArea.DirectMode = false;
            ViewModel.StatusArea.DirectModeText = String.Empty;
            ViewModel.AutoSetStatusAreaState = true;
            // From here on, parameter and connection state changes update the status texts.
            ViewModel.StatusArea.PropertyChanged += HandleStatusAreaPropertyChanged;
            ViewModel.StatusArea.UserInfoVisible = false;
        }

        private void RegisterDtm()
        {
            // Lock the dataset
            IDTMBaseServices service = Dtm as IDTMBaseServices;
            if (service != null)
            {
                try
                {
                    // The boolean returned by the DTM is stored as _dataSetLocked; an exception
                    // leaves it false and is only logged.
                    _dataSetLocked = service.RegisterActiveXControl(ProgId, InvokeId, this, true);
                }
                catch (Exception ex)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "GenericCustomUI.RegisterDtm", ex.ToString());
                }
            }
        }

        // Register my own templates

        private void RegisterViewControls()
        {
            // Each call pairs a view model type with the WinForms control type UiManager uses for
            // it, for the eleven control kinds listed.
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
            _uiManager.RegisterControlTemplate<UserFunctionViewModel, UserFunctionView>(new WinFormsControlTemplate<UserFunctionViewModel, UserFunctionView>());
        }

        // Register the application view templates.
        private void RegisterViews()
        {
            // Two application view kinds are paired with their WinForms views, a plain view and a
            // tabbed one.
            _uiManager.RegisterApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            _uiManager.RegisterApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>(new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
        }



        private void SetIdentificationAreaEnabledState(bool enabled)
        {
            // Hides the whole identification area rather than disabling it.
            this._identificationArea.Visible = enabled;
        }

        private void SetNavigationEnabledState(bool enabled)
        {
            // Toggles the navigation panel through the application area's own property.
            this._advancedApplicationArea.NavigationAreaVisible = enabled;
        }

        /// <summary>
        /// Activates the first root navigation element if navigation exists and has any roots. It
        /// runs last in OnInitialize, after all templates are registered.
        /// </summary>
        private void SelectFirstNode()
        {
            if (this.ViewModel.Navigation != null && this.ViewModel.Navigation.RootElements.Count > 0)
            {
                NavigationElementViewModel firstNode = this.ViewModel.Navigation.RootElements[0];
                if (firstNode != null)
                {
                    firstNode.Activate();
                }
            }
        }


        #endregion

        /// <summary>
        /// The argument is always an UpdateUiArgs built in IUpdateUI.UpdateUI. After release the
        /// controller is null and updates are dropped. Controller exceptions are logged, not passed
        /// back to the DTM caller.
        /// </summary>
        private void SynchronizedUpdateUi(object args)
        {
            UpdateUiArgs uiArgs = (UpdateUiArgs)args;
            if (_dtmController != null)
            {
                try
                {
                    _dtmController.UpdateUi(uiArgs);
                }
                catch (Exception ex)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "GenericCustomUI.SynchronizedUpdateUi", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Ok, Cancel and Apply map to OnOk, CancelChanges and ApplyChanges on the controller; any
        /// other button id is ignored.
        /// </summary>
        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            switch (e.Id)
            {
                case StandardActionButtonId.Ok:
                    {
                        _dtmController.OnOk();
                        break;
                    }

                case StandardActionButtonId.Cancel:
                    {
                        _dtmController.CancelChanges();
                        break;
                    }

                case StandardActionButtonId.Apply:
                    {
                        _dtmController.ApplyChanges();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// The help context id has the form "file::/topic". Splitting on "::" with empty entries
        /// removed and dropping the first character of the second part turns
        /// "Device.chm::/page.htm" into file "Device.chm" and topic "page.htm". In the run mode
        /// tested below, the help folder is read from the registry, first under Wow6432Node and
        /// then the native key. If neither value exists, no help is shown. Otherwise the file is
        /// looked for in a Help folder next to the assembly.
        /// </summary>
        private void HandleHelpRequest(object sender, OnlineHelpRequestedEventArgs e)
        {
            string runMode = _dtmController.GetIsUnity();
            string helpfileContext = e.HelpContextId;
            string[] helpArray = helpfileContext.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            string chmFile = helpArray[0];
            string helpText = helpArray[1].Remove(0, 1); 
            if (runMode == "Unity")
            {
                string path = (string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Schneider Electric\\Unity Pro XL\\ProductVersion0\\Install", "HelpPath", null);
                if (path != null)
                {
                    // The chm file is expected in the 1033 subfolder of the registered help path.
                    path = path + "\\1033\\" + chmFile;
                    ShowHelp(path, helpText);
                }
                else
                {
                    path = (string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Schneider Electric\\Unity Pro XL\\ProductVersion0\\Install", "HelpPath", null);
                    if(path != null)
                    {
                        path = path + "\\1033\\" + chmFile;
                        ShowHelp(path, helpText);
                    }
                }
            }
            else
            {
                // The ".." segment steps out of the assembly file name. For example, C:\App\X.dll
                // combined with "../Help/Device.chm" resolves to C:\App\Help\Device.chm when
                // opened.
                string strPath = Path.Combine(System.Reflection.Assembly.GetExecutingAssembly().Location, "../Help/" + chmFile);
                if (strPath != null)
                {
                    ShowHelp(strPath, helpText);
                }
            }
            
            
        }

        /// <summary>
        /// Only ParameterState and ConnectionState changes are handled. Each parameter state gets
        /// its own translated text, and unknown states clear the text.
        /// </summary>
        private void HandleStatusAreaPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ParameterState")
            {
                switch (ViewModel.StatusArea.ParameterState)
                {
                    case SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Inconsistent:
                        {
                            ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(43);
                            return;
                        }

                    case SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Changed:
                        {
                            ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(44);
                            return;
                        }

                    case SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.ReadOnly:
                        {
                            ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(45);
                            return;
                        }

                    case SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Error:
                        {
                            ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(46);
                            return;
                        }

                    default:
                        {
                            ViewModel.StatusArea.ParameterStateText = String.Empty;
                            return;
                        }
                }
            }
            else 
            if (e.PropertyName == "ConnectionState")
            {
                ConnectionState connectionState = ViewModel.StatusArea.ConnectionState;
                // This dataset text remains for connection states other than Open and Closed; the
                // two branches below overwrite it.
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DATASET);

                // Open switches the data source to Online and shows communication in progress.
                // Closed switches it to Offline and clears that flag. Both replace the Dtm or
                // Device source set by ConfigureStatusArea.
                if (connectionState == ConnectionState.Open)
                {
                    ViewModel.StatusArea.ConnectionStateText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_CONNECTED);
                    ViewModel.StatusArea.DataSource = SydaRio.DtmManager.DtmUi.ViewModel.DataSource.Online;
                    ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DEVICE_AND_DATASET);
                    ViewModel.StatusArea.CommunicationInProgress = true;
                    ViewModel.StatusArea.CommunicationInProgressText = "Communication in progress";
                }
                else if (connectionState == ConnectionState.Closed)
                {
                    ViewModel.StatusArea.ConnectionStateText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED);
                    ViewModel.StatusArea.DataSource = SydaRio.DtmManager.DtmUi.ViewModel.DataSource.Offline;
                    ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DATASET);
                    ViewModel.StatusArea.CommunicationInProgress = false;
                    ViewModel.StatusArea.CommunicationInProgressText = string.Empty;
                }

            }
        }

        private void HandleViewModelActionControlClicked(object sender, ActionControlClickedEventArgs e)
        {
        }

        /// <summary>
        /// An empty property name is treated as "everything changed", so all four areas are
        /// rebound. Otherwise only the area named by the property is rebound.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            bool hasEmptyPropertyName = string.IsNullOrEmpty(e.PropertyName);
            if (hasEmptyPropertyName || e.PropertyName == "ApplicationArea")
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }

            if (hasEmptyPropertyName || e.PropertyName == "Navigation")
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
            }

            if (hasEmptyPropertyName || e.PropertyName == "ActionArea")
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }

            if (hasEmptyPropertyName || e.PropertyName == "StatusArea")
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
        }

        /// <summary>
        /// This is the counterpart of HandleViewModelPropertyChanged: it releases an area before
        /// its view model part is replaced, so the area is never bound to a discarded part.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            bool hasEmptyPropertyName = string.IsNullOrEmpty(e.PropertyName);
            if (hasEmptyPropertyName || e.PropertyName == "ApplicationArea")
            {
                _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
            }

            if (hasEmptyPropertyName || e.PropertyName == "Navigation")
            {
                _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            }

            if (hasEmptyPropertyName || e.PropertyName == "ActionArea")
            {

                _actionArea.ReleaseViewModelElement();
            }

            if (hasEmptyPropertyName || e.PropertyName == "StatusArea")
            {
                _statusArea.ReleaseViewModelElement();
            }
        }

        #endregion
    }
}
