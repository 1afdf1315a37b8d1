/*
 * Hosts a custom screen, loaded at run time from a library in the CustomFunction folder, and
 * bridges it to the DTM controller. The constructor loads the screen named by the root controller,
 * places it in the inner panel, gives it this object as its IUserFunction, and puts the status
 * area into an offline state. AttachViewModelElement subscribes to the view model, the
 * controller's CommunicationCompleted event and the status area, and ReleaseViewModelElement
 * removes those subscriptions. Parameter records arrive from the controller as strings, are parsed
 * into IParameter objects and handed to the screen, while writes go back as Par XML. The scroll
 * offset is tracked by hand and reapplied whenever the mouse moves over the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using SelmeRio.views;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using CustomScreenInterface;

namespace SelmeRio
{
    public partial class UserFunctionView : FdtControl, IDtmUiArea<UserFunctionViewModel>, IUserFunction
    {


        /// <summary>
        /// Set by AttachViewModelElement and cleared by ReleaseViewModelElement. Several methods
        /// walk three Parent levels up from it to reach the DtmUiViewModel, so they need a view
        /// model to be attached.
        /// </summary>
        private UserFunctionViewModel viewModel;
        /// <summary>
        /// The root controller, fetched once here. Events, parameter access and dialogs go through
        /// it, while disconnect handling also uses the host's online controller.
        /// </summary>
        private MyDtmController controller;
        /// <summary>
        /// Stays null when no custom screen was loaded. Later calls on it use the null-conditional
        /// operator, so a missing screen simply receives nothing.
        /// </summary>
        private ICustomScreen partnerScreen;
        /// <summary>
        /// Scroll offset to restore, in the positive values the AutoScrollPosition setter takes.
        /// The scroll and wheel handlers update it, and ChangeScrollValues writes it back to the
        /// panel.
        /// </summary>
        private Point latestScrollPosition = new Point();
        public UserFunctionView()
        {
            InitializeComponent();
            isDisconnected = false;
            // These handlers only record the offset. The panel's position is set later, when the
            // mouse moves over the custom screen.
            cPanel1.Scroll += new ScrollEventHandler(Panel1_Scroll);
            cPanel1.MouseWheel += new MouseEventHandler(Panel1_MouseWheel);
            
            controller = MyDtmController.GetRootController();
            
            // Loads the panel named by the root controller. Returns null when the library is missing
            // or has no matching concrete type, and the panel is then skipped.
            object customScreen = LoadCustomUI(MyDtmController.GetRootController().AssemblytoLoad, MyDtmController.GetRootController().ClassNameInfo);
            if (customScreen != null)
            {
                (customScreen as Control).Visible = true;
                (customScreen as Control).Enabled = true;
                (customScreen as Control).MouseMove += new MouseEventHandler(UserFunctionView_MouseMove);
                partnerScreen = customScreen as ICustomScreen;
                // Gives the screen a back reference, so it can call the IUserFunction members
                // below.
                partnerScreen.UserFunction = this;
                cPanel1.Controls.Add(customScreen as Control);
            }

            this.Dock = DockStyle.Fill;
            if (controller != null)
            {
                // The view starts offline with communication shown as in progress, and the texts
                // come from the controller's translations. Clearing the unload flag here lets a
                // later disconnect or CloseCustomScreen run its cleanup.
                controller.ViewModel.StatusArea.CommunicationInProgress = true;
                controller.ViewModel.StatusArea.CommunicationInProgressText = "Communication in progress";
                controller.SetScreenUnloadStatus(false);
                controller.ViewModel.StatusArea.ConnectionStateText = controller.TranslateText((int)DtmUiStatusAreaText.Offline);
                controller.ViewModel.StatusArea.DataSource = DataSource.DTMOffline;
                controller.ViewModel.StatusArea.DataSourceText = controller.TranslateText((int)DtmUiStatusAreaText.DtmOffline);
                controller.ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.UploadAllowed;
                controller.ViewModel.StatusArea.InstanceDataSetStateText = string.Empty;
                controller.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Unknown;
                controller.ViewModel.StatusArea.DeviceDiagnosisStateText =
                    controller.TranslateText((int)DtmUiDeviceDiagnosisStateText.Unknown);
            }
        }

        /// <summary>
        /// Reapplies the stored scroll offset on every mouse move over the custom screen.
        /// </summary>
        private void UserFunctionView_MouseMove(object sender, MouseEventArgs e)
        {
            ChangeScrollValues();
        }

        /// <summary>
        /// Last value reported for each axis, kept because a single Scroll event reports only one
        /// orientation.
        /// </summary>
        private int latestScrollPositionX = 0;
        private int latestScrollPositionY = 0;
        private void Panel1_Scroll(object sender, ScrollEventArgs e)
        {
            // A horizontal scroll to 40 sets X to 40 and leaves Y at its last vertical value, and
            // the pair is then copied into latestScrollPosition.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                latestScrollPositionX = e.NewValue;
            else
                latestScrollPositionY = e.NewValue;

            latestScrollPosition.X = latestScrollPositionX;
            latestScrollPosition.Y = latestScrollPositionY;
        }

        private void Panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel delta is positive when scrolling up, so it is subtracted. Y is clamped to
            // between 0 and the scrollable range (content height less the visible height).
            latestScrollPosition.Y -= e.Delta;
            // For content 500 high in a client area 261 high, the range is 239. A wheel delta of
            // -120 from Y = 200 gives 320, which is clamped to 239.
            if (latestScrollPosition.Y > cPanel1.DisplayRectangle.Height - cPanel1.ClientSize.Height)
                latestScrollPosition.Y = cPanel1.DisplayRectangle.Height - cPanel1.ClientSize.Height;

            if (latestScrollPosition.Y < 0)
                latestScrollPosition.Y = 0;

        }
        /// <summary>
        /// Sets the panel's offset from the recorded position, which the handlers above keep up to
        /// date.
        /// </summary>
        private void ChangeScrollValues()
        {
            cPanel1.AutoScrollPosition = latestScrollPosition;
        }


        /// <summary>
        /// The sender carries the payload: a list of parameter records, or a value whose text is
        /// "true" or "false". Anything else is ignored, and so is everything without a custom screen.
        /// </summary>
        private void controller_CommunicationCompleted(object sender, EventArgs e)
        {
            // A list sender is read as parameter record strings and parsed one by one before being
            // handed to the screen.
            List<string> pars = sender as List<string>;
            if (pars != null)
            {
                List<IParameter> dtmParameters = CreateParameters(pars);
                partnerScreen?.SetDataToCustomScreen(dtmParameters);
            }
            else if (sender.ToString().Equals("true", StringComparison.InvariantCultureIgnoreCase)
                            || (sender.ToString().Equals("false", StringComparison.InvariantCultureIgnoreCase)))
            {
                // The sender object itself is forwarded, not a parsed bool.
                partnerScreen?.SetDataToCustomScreen(sender);
            }
        }

        /// <summary>
        /// Parses the records in list order. GetParameterValue catches its own exceptions, so the
        /// result has one entry per input string, and a bad record becomes an empty Parameter.
        /// </summary>
        private List<IParameter> CreateParameters(List<string> list)
        {
            List<IParameter> dtmParameters = new List<IParameter>();
            foreach (string parameterInfo in list)
            {
                dtmParameters.Add(GetParameterValue(parameterInfo));
            }
            return dtmParameters;
        }

        /// <summary>
        /// Reads attribute values by text search, not with an XML parser. For each name it finds a
        /// space followed by the name and passes the index of the name's last character to
        /// GetAttributeAtIndex, which takes the next single-quoted text. In "&lt;Par Id='7'", " Id"
        /// starts at 4, 4 + 2 = 6 is the d, and the quoted value 7 follows.
        /// </summary>
        private IParameter GetParameterValue(string parameterXml)
        {
            try
            {
                IParameter parameter = new Parameter();
                string separator = " ";
                parameter.ParameterAccess = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Access") + "Access".Length);
                parameter.ParameterAllowedValues = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "AllowedVals") + "AllowedVals".Length);
                parameter.ParameterChoices = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Choices") + "Choices".Length);
                parameter.ParameterCurrentValue = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Val") + "Val".Length);
                parameter.ParameterDefaultDataType = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Type") + "Type".Length);
                parameter.ParameterDefaultValue = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "DefVal") + "DefVal".Length);
                parameter.ParameterDescription = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Desc") + "Desc".Length);
                parameter.ParameterHighLimit = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Max") + "Max".Length);
                parameter.ParameterID = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Id") + "Id".Length);
                parameter.ParameterIsModified = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Modified") + "Modified".Length);
                parameter.ParameterLabel = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Label") + "Label".Length);
                parameter.ParameterLowLimit = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "Min") + "Min".Length);
                parameter.ParameterUnitScaling = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "UnitScaling") + "UnitScaling".Length);
                parameter.IsEditable = GetAttributeAtIndex(parameterXml, parameterXml.IndexOf(separator + "IsEditable") + "IsEditable".Length);

                return parameter;
            }
            catch(Exception ){
                return new Parameter();
            }
        }

        private string GetAttributeAtIndex(string str, int startIndex)
        {
            // For "Id='42'" with startIndex just past Id, the first quote starts the value and the
            // next quote ends it, giving 42. If no quote follows, there is no value. If only the
            // closing quote is missing, Substring throws, and the caller catches that.
            int openingQuoteIndex = str.IndexOf("'", startIndex);
            if (openingQuoteIndex < 0)
            {
                return string.Empty;
            }
            int closingQuoteIndex = str.IndexOf("'", openingQuoteIndex + 1);
            string retStr = str.Substring((openingQuoteIndex + 1), (closingQuoteIndex - (openingQuoteIndex + 1)));
            // Surrounding spaces are not part of the value.
            retStr = retStr.Trim();
            return retStr;
        } 

        /// <summary>
        /// this method will take file name(dll to be loaded) and className(fully qualified)/Path
        /// </summary>
        /// <param name="assemblyPath">dll name to be loaded</param>
        /// <param name="fullNameTypeToLoad">class name to load</param>
        /// <returns>object of class called , null of faile</returns>
        public static object LoadCustomUI(String assemblyPath, String fullNameTypeToLoad)
        {
            // For a library named Screens.dll, the path is the folder of this executing assembly
            // plus \CustomFunction\Screens.dll. assemblyPath is therefore a file name relative to
            // that folder.
            System.IO.FileInfo fi = new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location);            
            string folderPath = fi.DirectoryName + "\\CustomFunction";
            string filePath = folderPath + "\\" + assemblyPath;
            String assemblyTypeName = String.Empty;
            Assembly loadedAssembly = null;

            // Reuses an already loaded assembly whose Location equals assemblyPath or the library's
            // path in the CustomFunction folder. Location can throw for some assemblies, so those
            // are treated as not matching.
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in loadedAssemblies)
            {
                try
                {
                    assemblyTypeName = assembly.Location;
                }
                catch (Exception)
                {
                    assemblyTypeName = String.Empty;
                }
                // The comparison with the bare assemblyPath is exact, while the one with the
                // folder path ignores case.
                if (assemblyTypeName ==  assemblyPath || string.Equals(assemblyTypeName, filePath, StringComparison.OrdinalIgnoreCase))
                {
                    loadedAssembly = assembly;
                    break;
                }
            }
            if (loadedAssembly == null)
            {
                // Otherwise the library is loaded from the CustomFunction folder beside this
                // assembly; a library that is missing or cannot be loaded gives null.
                try
                {
                    loadedAssembly = Assembly.LoadFrom(filePath);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            Type[] types;
            try
            {
                // A library whose types cannot all be loaded gives null rather than a partial type
                // list.
                types = loadedAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException)
            {
                return null;
            }
            foreach (Type type in types)
            {
                // The first non-abstract type whose full name matches exactly is created.
                // CreateInstance with a type name needs a public parameterless constructor.
                if (type.FullName.Equals(fullNameTypeToLoad) && !type.IsAbstract)
                {
                    return loadedAssembly.CreateInstance(type.FullName);
                }
            }
            return null;
        }
        /// <summary>
        /// Releasing first detaches any earlier view model, so attaching again does not add
        /// duplicate handlers. The CommunicationCompleted handler is attached to the root
        /// controller captured in the constructor.
        /// </summary>
        public void AttachViewModelElement(UserFunctionViewModel viewModelElement)
        {
            ReleaseViewModelElement();
            viewModel = viewModelElement;
            viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            controller.CommunicationCompleted += new EventHandler(controller_CommunicationCompleted);
            UpdateProperty(null);
            
            // The DtmUiViewModel sits three Parent levels above the control's view model. If that
            // ancestor is of another type, status changes are not watched.
            DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
            if (dtmUiViewModel != null)
            {
                dtmUiViewModel.StatusArea.PropertyChanged += StatusAreaPropertyChanged;
            }
        }

        /// <summary>
        /// Set when the status area reports Disconnected, either in StatusAreaPropertyChanged or in
        /// CloseCustomScreen. CloseCustomScreen skips its cleanup once this is set, and nothing
        /// after the constructor clears it.
        /// </summary>
        private bool isDisconnected ;
        /// <summary>
        /// Runs for every status area property change, not only the connection state. While the
        /// state stays Connected or Disconnected, the matching branch therefore repeats on each
        /// change.
        /// </summary>
        private void StatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
            if (dtmUiViewModel != null)
            {
                var connectionState = dtmUiViewModel.StatusArea.ConnectionState;
                if (connectionState == ConnectionState.Connected)
                {
                    partnerScreen?.ConnectionStatusChanged(true);
                }
                if (connectionState == ConnectionState.Disconnected)
                {
                    isDisconnected = true;
                    // The host is reached four Parent levels up the control tree. Cleanup runs
                    // only when that ancestor is a GenericCustomUI with an online controller.
                    GenericCustomUI hostUi = this.Parent.Parent.Parent.Parent as GenericCustomUI;
                    if (hostUi != null)
                    {
                        MyDtmController controller = hostUi.GetOnlineUIController();
                        if (controller != null)
                        {
                            // The online controller's communication flags and diagnosis are reset,
                            // while this view's root controller receives the disconnected,
                            // DTM-sourced status texts.
                            controller.ViewModel.StatusArea.CommunicationInProgress = false;
                            controller.ViewModel.StatusArea.CommunicationInProgressText = string.Empty;
                            controller.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Unknown;
                            controller.ViewModel.StatusArea.DeviceDiagnosisStateText =
                                controller.TranslateText((int)DtmUiDeviceDiagnosisStateText.Unknown);
                            this.controller.ViewModel.StatusArea.ConnectionStateText = this.controller.TranslateText((int)DtmUiStatusAreaText.Disconnected);
                            this.controller.ViewModel.StatusArea.DataSource = DataSource.DTM;
                            this.controller.ViewModel.StatusArea.DataSourceText = this.controller.TranslateText((int)DtmUiStatusAreaText.Dtm);
                            this.controller.ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.UploadAllowed;
                            this.controller.ViewModel.StatusArea.InstanceDataSetStateText = string.Empty;
                            this.controller.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Unknown;
                            this.controller.ViewModel.StatusArea.DeviceDiagnosisStateText =
                                this.controller.TranslateText((int)DtmUiDeviceDiagnosisStateText.Unknown);
                            partnerScreen?.ConnectionStatusChanged(false);
                            // CloseCustomScreen checks this unload flag on the online controller
                            // before running its own cleanup.
                            controller.SetScreenUnloadStatus(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a false argument does anything: it cancels pending changes on the host's online
        /// controller, found through the same parent chains used by disconnect handling.
        /// </summary>
        private void ChangeCustomScreenState(bool isEnable)
        {
            if (!isEnable)
            {
                DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
                if (dtmUiViewModel != null)
                {
                    GenericCustomUI hostUi = this.Parent.Parent.Parent.Parent as GenericCustomUI;
                    if (hostUi != null)
                    {
                        MyDtmController controller = hostUi.GetOnlineUIController();
                        if (controller != null)
                        {
                            controller.CancelChanges();
                        }

                    }
                 }
            }
        }

        public UserFunctionViewModel ViewModelElement
        {
            get
            {
                return viewModel;
            }
        }

        /// <summary>
        /// Subscribed and removed together with the view model, but takes no action.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Removes each subscription made in AttachViewModelElement and then drops the view model.
        /// With nothing attached, the call does nothing.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                controller.CommunicationCompleted -= controller_CommunicationCompleted;
                // This has to happen before viewModel is cleared, because the status area is
                // reached through it.
                DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
                if (dtmUiViewModel != null)
                {
                    dtmUiViewModel.StatusArea.PropertyChanged -= StatusAreaPropertyChanged;
                }
                viewModel = null;
            }
        }

        private void UpdateProperty(string propertyName)
        {
        }

        #region CustomScreenInterface implementation

        /// <summary>
        /// Values come from the controller's current DTM data as record strings and are parsed the
        /// same way as the CommunicationCompleted payload.
        /// </summary>
        public void GetParameters(List<string> parameterIDs, out List<IParameter> parameterValues)
        { 

            parameterValues = CreateParameters(controller.GetRequestedParameterValues(parameterIDs));
        }

        public void ReadParameters(List<string> parameterIDs, out List<IParameter> parameterValues)
        {
            // Unlike GetParameters, this asks the controller to read the values from the device.
            parameterValues =  CreateParameters(controller.ReadRequestedParameterValuesFromDevice(parameterIDs));

        }

        /// <summary>
        /// Each parameter is sent to the DTM as a separate Par element, and ApplyChanges then
        /// commits them. Any exception, including one from a null list, gives false.
        /// </summary>
        public bool SetParameters(List<IParameter> parameters)
        {
            bool retVal;
            try
            {
                foreach (IParameter param in parameters)
                {
                    controller.SetItemToDTM(CreateExchangeBuffer(param.ParameterID, param.ParameterCurrentValue));
                }
                controller.ApplyChanges();
                
                retVal = true;
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// All parameters are sent in one Configuration document, and the controller's result is
        /// returned. Any exception gives false.
        /// </summary>
        public bool WriteParameters(List<IParameter> parameters)
        {
            bool retVal;
            try
            {
                retVal = this.controller.WriteItemToDTM(CreateConfiguration(parameters));

                
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// The parameters' values as a Configuration of Par elements, as the DTM takes them.
        /// </summary>
        private static string CreateConfiguration(List<IParameter> parameters)
        {
            StringBuilder exchBuff = new StringBuilder();

            // Closing the writer flushes it before the StringWriter's text is read. For Id 7 with
            // value 3, the output is an XML declaration followed by <Configuration><Par Id="7"
            // Val="3" Modified="0" /></Configuration>, and an empty list gives an empty
            // Configuration element.
            using (StringWriter stringWriter = new StringWriter())
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stringWriter))
            {
                writer.WriteStartElement("Configuration");
                foreach (IParameter param in parameters)
                {
                    writer.WriteStartElement("Par");
                    writer.WriteAttributeString("Id", param.ParameterID);
                    writer.WriteAttributeString("Val", param.ParameterCurrentValue);
                    writer.WriteAttributeString("Modified", "0");
                    writer.WriteEndElement();
                }
                writer.Close();
                exchBuff.Append(stringWriter);
            }
            return exchBuff.ToString();
        }

        /// <summary>
        /// Only the Connected state gives true. Any other state gives false, including Offline when
        /// the status area cannot be found.
        /// </summary>
        public bool IsInConnectedMode()
        {
            if (GetConnectionState() == ConnectionState.Connected)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        public void ShowConfirmationDialog(PrivateDialogMessageType messageType, string title, string message, 
            PrivateDialogMessageButtons eMessageButtons, PrivateDialogMessageDefault eMessageDefault, 
            out int confirmationResult)
        {
            // The result starts at 0 and holds whatever the controller leaves in it after showing
            // the dialog.
            confirmationResult = 0;
            controller.ShowConfirmationDialog(messageType, title, message,
                eMessageButtons, eMessageDefault, ref confirmationResult);
        }

        /// <summary>
        /// Builds one Par element for SetParameters. Modified is written as 0, because
        /// Convert.ToInt32(false) is 0. On a writer error the message is traced and null is
        /// returned.
        /// </summary>
        private string CreateExchangeBuffer(string paramID, string paramValue)
        {
            bool isModified = false;
            string retVal;
            try
            {
                using (StringWriter stringWriter = new StringWriter())
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stringWriter))
                {
                    writer.WriteStartElement("Par");
                    writer.WriteAttributeString("Id", paramID);
                    writer.WriteAttributeString("Val", paramValue);
                    writer.WriteAttributeString("Modified", Convert.ToInt32(isModified).ToString());
                    writer.WriteEndElement();
                    writer.Close();
                    retVal = stringWriter.ToString();
                }
                return retVal;
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(exc.Message);
            }

            return null;
        }

        private ConnectionState GetConnectionState()
        {
            DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
            if (dtmUiViewModel != null)
            {
                return dtmUiViewModel.StatusArea.ConnectionState;
            }
            // Offline is returned when the DtmUiViewModel cannot be reached.
            return ConnectionState.Offline;
        }

        /// <summary>
        /// Pending changes are cancelled first through ChangeCustomScreenState. The disconnect
        /// cleanup then runs at most once: only when the state is Disconnected, no earlier
        /// disconnect was handled, and the online controller's unload flag is still clear. It
        /// resets that controller's status, cancels again and sets the flag.
        /// </summary>
        public void CloseCustomScreen()
        {
            ChangeCustomScreenState(false);
            DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
            if (dtmUiViewModel != null)
            {
                var connectionState = dtmUiViewModel.StatusArea.ConnectionState;
                if (connectionState == ConnectionState.Disconnected && !isDisconnected)
                {
                    // The flag is set before the host lookup, so the cleanup is not retried even
                    // when no host or controller is found.
                    isDisconnected = true;
                    GenericCustomUI hostUi = this.Parent.Parent.Parent.Parent as GenericCustomUI;
                    if (hostUi != null)
                    {
                        MyDtmController controller = hostUi.GetOnlineUIController();
                        if (controller != null )
                        {
                            if(!controller.GetScreenUnloadStatus())
                            {
                                controller.ViewModel.StatusArea.CommunicationInProgress = false;
                                controller.ViewModel.StatusArea.CommunicationInProgressText = string.Empty;
                                controller.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Unknown;
                                controller.ViewModel.StatusArea.DeviceDiagnosisStateText =
                                    controller.TranslateText((int)DtmUiDeviceDiagnosisStateText.Unknown);
                                controller.CancelChanges();
                                controller.SetScreenUnloadStatus(true);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A parameter list is handed to the DTM as a Configuration, like a write.
        /// </summary>
        public bool ExecuteDTMFunction(string dtmFunctionID, object dtmFunctionInfo)
        {
            List<IParameter> parameters = dtmFunctionInfo as List<IParameter>;
            // Any other info object is passed through unchanged.
            controller.ExecuteDTMFunction(dtmFunctionID, parameters != null ? CreateConfiguration(parameters) : dtmFunctionInfo);
            // The result is true regardless of what the controller does.
            return true;
        }

        #endregion
    }
}
