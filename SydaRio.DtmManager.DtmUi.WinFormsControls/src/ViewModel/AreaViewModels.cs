/*
 * View models for the status, identification, action and navigation areas. Every setter goes
 * through SetProperty with the property name as a string, and the WinForms controls compare
 * against that string. Collections are held as read-only lists that are replaced whole by the Set
 * methods, which pass the items through Adopt. Help requests and navigation activation look up an
 * ancestor with FindAncestor, so they only act when the element sits below a DtmUiViewModel or
 * NavigationViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Texts and states shown in the status area.
    /// </summary>
    public class StatusAreaViewModel : ViewModelElement
    {
        /// <summary>
        /// Each state enum is paired with a display text; PTKStatusArea reads only the texts and
        /// the boolean flags.
        /// </summary>
        private ConnectionState _connectionState;
        private string _connectionStateText;
        private DataSource _dataSource;
        private string _dataSourceText;
        private bool _communicationInProgress;
        private string _communicationInProgressText;
        /// <summary>
        /// ParameterState starts at Unchanged, while the other enums start at their default value.
        /// </summary>
        private ParameterState _parameterState = ParameterState.Unchanged;
        private string _parameterStateText;
        private DeviceDiagnosisState _deviceDiagnosisState;
        private string _deviceDiagnosisStateText;
        private bool _deviceDiagnosisStateVisible;
        private bool _directMode;
        private string _directModeText;
        private InstanceDataSetState _instanceDataSetState;
        private string _instanceDataSetStateText;
        private string _userInfo;
        /// <summary>
        /// User info starts visible, whereas the diagnosis state starts hidden.
        /// </summary>
        private bool _userInfoVisible = true;

        /// <summary>
        /// Each name string must match its property exactly; the controls compare names such as
        /// "Label" and "RootElements" literally.
        /// </summary>
        public ConnectionState ConnectionState { get { return _connectionState; } set { this.SetProperty(ref _connectionState, value, "ConnectionState"); } }

        public string ConnectionStateText { get { return _connectionStateText; } set { this.SetProperty(ref _connectionStateText, value, "ConnectionStateText"); } }

        public DataSource DataSource { get { return _dataSource; } set { this.SetProperty(ref _dataSource, value, "DataSource"); } }

        public string DataSourceText { get { return _dataSourceText; } set { this.SetProperty(ref _dataSourceText, value, "DataSourceText"); } }

        public bool CommunicationInProgress { get { return _communicationInProgress; } set { this.SetProperty(ref _communicationInProgress, value, "CommunicationInProgress"); } }

        public string CommunicationInProgressText { get { return _communicationInProgressText; } set { this.SetProperty(ref _communicationInProgressText, value, "CommunicationInProgressText"); } }

        public ParameterState ParameterState { get { return _parameterState; } set { this.SetProperty(ref _parameterState, value, "ParameterState"); } }

        public string ParameterStateText { get { return _parameterStateText; } set { this.SetProperty(ref _parameterStateText, value, "ParameterStateText"); } }

        public DeviceDiagnosisState DeviceDiagnosisState { get { return _deviceDiagnosisState; } set { this.SetProperty(ref _deviceDiagnosisState, value, "DeviceDiagnosisState"); } }

        public string DeviceDiagnosisStateText { get { return _deviceDiagnosisStateText; } set { this.SetProperty(ref _deviceDiagnosisStateText, value, "DeviceDiagnosisStateText"); } }

        public bool DeviceDiagnosisStateVisible { get { return _deviceDiagnosisStateVisible; } set { this.SetProperty(ref _deviceDiagnosisStateVisible, value, "DeviceDiagnosisStateVisible"); } }

        public bool DirectMode { get { return _directMode; } set { this.SetProperty(ref _directMode, value, "DirectMode"); } }

        public string DirectModeText { get { return _directModeText; } set { this.SetProperty(ref _directModeText, value, "DirectModeText"); } }

        public InstanceDataSetState InstanceDataSetState { get { return _instanceDataSetState; } set { this.SetProperty(ref _instanceDataSetState, value, "InstanceDataSetState"); } }

        public string InstanceDataSetStateText { get { return _instanceDataSetStateText; } set { this.SetProperty(ref _instanceDataSetStateText, value, "InstanceDataSetStateText"); } }

        public string UserInfo { get { return _userInfo; } set { this.SetProperty(ref _userInfo, value, "UserInfo"); } }

        public bool UserInfoVisible { get { return _userInfoVisible; } set { this.SetProperty(ref _userInfoVisible, value, "UserInfoVisible"); } }
    }

    /// <summary>
    /// The three text lines of the identification area.
    /// </summary>
    public class IdentificationAreaViewModel : ViewModelElement
    {
        private string _deviceName;
        private string _deviceType;
        private string _dtmSpecificLine;

        public string DeviceName { get { return _deviceName; } set { this.SetProperty(ref _deviceName, value, "DeviceName"); } }

        public string DeviceType { get { return _deviceType; } set { this.SetProperty(ref _deviceType, value, "DeviceType"); } }

        public string DtmSpecificLine { get { return _dtmSpecificLine; } set { this.SetProperty(ref _dtmSpecificLine, value, "DtmSpecificLine"); } }

        // Raised with PropertyChanged: WinForms data bindings under Mono follow only "<Property>Changed" events.
        public event EventHandler DeviceNameChanged;

        public event EventHandler DeviceTypeChanged;

        public event EventHandler DtmSpecificLineChanged;

        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification comes first, then the matching named event; any other name
            // selects no handler. For example, "DeviceType" raises DeviceTypeChanged.
            base.OnPropertyChanged(propertyName);
            var handler = propertyName == "DeviceName" ? this.DeviceNameChanged
                : propertyName == "DeviceType" ? this.DeviceTypeChanged
                : propertyName == "DtmSpecificLine" ? this.DtmSpecificLineChanged : null;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Buttons of the action area and the events raised when they are used.
    /// </summary>
    public class ActionAreaViewModel : ViewModelElement
    {
        private bool _showHelpButton;
        /// <summary>
        /// Starts as an empty list, never null, so a control can read it before any buttons are
        /// set.
        /// </summary>
        private ReadOnlyCollection<ActionAreaStandardButtonViewModel> _standardButtons = new List<ActionAreaStandardButtonViewModel>().AsReadOnly();
        private ReadOnlyCollection<ActionAreaCustomButtonViewModel> _customButtons = new List<ActionAreaCustomButtonViewModel>().AsReadOnly();

        public event EventHandler<StandardButtonActivatedEventArgs> StandardButtonActivated;

        public event EventHandler<CustomButtonActivatedEventArgs> CustomButtonActivated;

        public bool ShowHelpButton { get { return _showHelpButton; } set { this.SetProperty(ref _showHelpButton, value, "ShowHelpButton"); } }

        /// <summary>
        /// There is no setter; SetStandardButtons is the only way to replace the list.
        /// </summary>
        public ReadOnlyCollection<ActionAreaStandardButtonViewModel> StandardButtons { get { return _standardButtons; } }

        public ReadOnlyCollection<ActionAreaCustomButtonViewModel> CustomButtons { get { return _customButtons; } }

        public void SetStandardButtons(IEnumerable<ActionAreaStandardButtonViewModel> buttons)
        {
            // The list goes through Adopt before it is stored, and the change is reported as
            // "StandardButtons".
            this.SetProperty(ref _standardButtons, this.Adopt(buttons), "StandardButtons");
        }

        public void SetCustomButtons(IEnumerable<ActionAreaCustomButtonViewModel> buttons)
        {
            this.SetProperty(ref _customButtons, this.Adopt(buttons), "CustomButtons");
        }

        public void InvokeStandardButtonActivated(StandardActionButtonId buttonId)
        {
            // Copying the handler to a local means an unsubscribe between the check and the call
            // cannot leave a null delegate; with no subscribers nothing happens.
            var handler = this.StandardButtonActivated;
            if (handler != null)
            {
                handler(this, new StandardButtonActivatedEventArgs(buttonId));
            }
        }

        public void InvokeCustomButtonActivated(object state)
        {
            var handler = this.CustomButtonActivated;
            if (handler != null)
            {
                handler(this, new CustomButtonActivatedEventArgs(state));
            }
        }

        /// <summary>
        /// Forwards to the help provider of the DtmUiViewModel this area belongs to.
        /// </summary>
        public void InvokeHelpActivated()
        {
            // Does nothing when the action area has no DtmUiViewModel ancestor.
            var dtmUiViewModel = this.FindAncestor<DtmUiViewModel>();
            if (dtmUiViewModel != null)
            {
                dtmUiViewModel.HelpProvider.RequestHelp();
            }
        }
    }

    /// <summary>
    /// Text and enabled state shared by standard and custom buttons.
    /// </summary>
    public abstract class ActionAreaButtonViewModel : ViewModelElement
    {
        private string _text;
        private bool _enabled = true;

        public string Text { get { return _text; } set { this.SetProperty(ref _text, value, "Text"); } }

        public bool Enabled { get { return _enabled; } set { this.SetProperty(ref _enabled, value, "Enabled"); } }
    }

    public class ActionAreaStandardButtonViewModel : ActionAreaButtonViewModel
    {
        /// <summary>
        /// A plain property: changing it raises no change notification, unlike Text and Enabled.
        /// </summary>
        public StandardActionButtonId ButtonId { get; set; }
    }

    public class ActionAreaCustomButtonViewModel : ActionAreaButtonViewModel
    {
        /// <summary>
        /// Caller-defined value passed back in CustomButtonActivated.
        /// </summary>
        public object State { get; set; }
    }

    public class StandardButtonActivatedEventArgs : EventArgs
    {
        public StandardButtonActivatedEventArgs(StandardActionButtonId id)
        {
            this.Id = id;
        }

        public StandardActionButtonId Id { get; private set; }
    }

    public class CustomButtonActivatedEventArgs : EventArgs
    {
        public CustomButtonActivatedEventArgs(object state)
        {
            this.State = state;
        }

        public object State { get; private set; }
    }

    /// <summary>
    /// The navigation tree: root elements and the event raised when one of its elements is activated.
    /// </summary>
    public class NavigationViewModel : ViewModelElement
    {
        /// <summary>
        /// Starts empty; SetRootElements replaces the list and reports "RootElements", which makes
        /// NavigationTreeControl rebuild.
        /// </summary>
        private ReadOnlyCollection<NavigationElementViewModel> _rootElements = new List<NavigationElementViewModel>().AsReadOnly();

        public event EventHandler<NavigationElementActivatedEventArgs> NavigationElementActivated;

        public ReadOnlyCollection<NavigationElementViewModel> RootElements { get { return _rootElements; } }

        public void SetRootElements(IEnumerable<NavigationElementViewModel> elements)
        {
            this.SetProperty(ref _rootElements, this.Adopt(elements), "RootElements");
        }

        /// <summary>
        /// Internal, so the event is raised only from this assembly;
        /// NavigationElementViewModel.Activate calls it on its nearest NavigationViewModel
        /// ancestor.
        /// </summary>
        internal void OnElementActivated(NavigationElementViewModel element)
        {
            var handler = this.NavigationElementActivated;
            if (handler != null)
            {
                handler(this, new NavigationElementActivatedEventArgs(element));
            }
        }
    }

    /// <summary>
    /// One navigation entry, pointing at an application view by id.
    /// </summary>
    public class NavigationElementViewModel : ViewModelElement
    {
        private string _label;
        private ParameterState _state = ParameterState.Unchanged;
        private ReadOnlyCollection<NavigationElementViewModel> _childItems = new List<NavigationElementViewModel>().AsReadOnly();

        public string Label { get { return _label; } set { this.SetProperty(ref _label, value, "Label"); } }

        /// <summary>
        /// A plain property with no notification; Activate copies it into the application area's
        /// CurrentViewId.
        /// </summary>
        public string ApplicationViewId { get; set; }

        /// <summary>
        /// State of the assigned view, kept up to date when AutoSetNavigationElementStates is set.
        /// </summary>
        public ParameterState State { get { return _state; } set { this.SetProperty(ref _state, value, "State"); } }

        /// <summary>
        /// Replaced only through SetChildItems, which reports "ChildItems".
        /// </summary>
        public ReadOnlyCollection<NavigationElementViewModel> ChildItems { get { return _childItems; } }

        public void SetChildItems(IEnumerable<NavigationElementViewModel> childItems)
        {
            this.SetProperty(ref _childItems, this.Adopt(childItems), "ChildItems");
        }

        /// <summary>
        /// Shows the assigned view when AutoNavigate is set, then raises NavigationElementActivated.
        /// </summary>
        public void Activate()
        {
            // The view switches only when the ancestor exists, AutoNavigate is set and
            // ApplicationArea is not null. The id is copied even when it is null.
            var dtmUiViewModel = this.FindAncestor<DtmUiViewModel>();
            if (dtmUiViewModel != null && dtmUiViewModel.AutoNavigate && dtmUiViewModel.ApplicationArea != null)
            {
                dtmUiViewModel.ApplicationArea.CurrentViewId = this.ApplicationViewId;
            }

            // The view switch comes before the event, so handlers see the new view. An element
            // outside any NavigationViewModel raises no event.
            var navigation = this.FindAncestor<NavigationViewModel>();
            if (navigation != null)
            {
                navigation.OnElementActivated(this);
            }
        }
    }

    public class NavigationElementActivatedEventArgs : EventArgs
    {
        public NavigationElementActivatedEventArgs(NavigationElementViewModel element)
        {
            this.Element = element;
        }

        public NavigationElementViewModel Element { get; private set; }
    }
}
