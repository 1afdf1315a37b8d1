/*
 * Holds the five area view models of one DTM user interface and keeps derived states in step.
 * Whenever an area is assigned, an Auto* flag is set or a child reports a state change,
 * UpdateStates copies the application area's state to the status area and each matching view's
 * state to its navigation element. Areas get this object as Parent when they are assigned, which
 * is how their state changes reach OnChildStateChanged. The same object relays action-control
 * clicks as ActionControlClicked and owns the OnlineHelpProvider, which reads the application
 * area's current view to build help requests.
 */
using System;
using System.Collections.Generic;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Root view model of a DTM user interface: its five areas and the settings shared by them.
    /// </summary>
    public class DtmUiViewModel : ViewModelElement
    {
        private ApplicationAreaViewModel _applicationArea;
        private NavigationViewModel _navigation;
        private ActionAreaViewModel _actionArea;
        private StatusAreaViewModel _statusArea;
        private IdentificationAreaViewModel _identificationArea;
        private bool _autoSetStatusAreaState;
        private bool _autoSetNavigationElementStates;
        private bool _privateDialogEnabled;

        public DtmUiViewModel()
        {
            // The provider keeps a reference back to this object so it reads ApplicationArea when
            // help is requested, not at construction, when no area is set yet.
            this.HelpProvider = new OnlineHelpProvider(this);
        }

        /// <summary>
        /// Raised when a button or image control with an action id is clicked.
        /// </summary>
        public event EventHandler<ActionControlClickedEventArgs> ActionControlClicked;

        public OnlineHelpProvider HelpProvider { get; private set; }

        public ILogService LogService { get; set; }

        /// <summary>
        /// When set, activating a navigation element shows its application view.
        /// </summary>
        public bool AutoNavigate { get; set; }

        /// <summary>
        /// When set, each navigation element takes the parameter state of its application view.
        /// </summary>
        public bool AutoSetNavigationElementStates
        {
            get { return _autoSetNavigationElementStates; }
            // States are re-applied on every assignment, even when the value is unchanged. Setting
            // the flag to false stops later copying but leaves the states already copied in place.
            set
            {
                _autoSetNavigationElementStates = value;
                this.UpdateStates();
            }
        }

        /// <summary>
        /// When set, the status area's ParameterState follows the state of all application views.
        /// </summary>
        public bool AutoSetStatusAreaState
        {
            get { return _autoSetStatusAreaState; }
            set
            {
                _autoSetStatusAreaState = value;
                this.UpdateStates();
            }
        }

        public bool PrivateDialogEnabled
        {
            get { return _privateDialogEnabled; }
            set { this.SetProperty(ref _privateDialogEnabled, value, "PrivateDialogEnabled"); }
        }

        public ApplicationAreaViewModel ApplicationArea
        {
            get { return _applicationArea; }
            set { this.SetArea(ref _applicationArea, value, "ApplicationArea"); }
        }

        public NavigationViewModel Navigation
        {
            get { return _navigation; }
            set { this.SetArea(ref _navigation, value, "Navigation"); }
        }

        public ActionAreaViewModel ActionArea
        {
            get { return _actionArea; }
            set { this.SetArea(ref _actionArea, value, "ActionArea"); }
        }

        public StatusAreaViewModel StatusArea
        {
            get { return _statusArea; }
            set { this.SetArea(ref _statusArea, value, "StatusArea"); }
        }

        public IdentificationAreaViewModel IdentificationArea
        {
            get { return _identificationArea; }
            set { this.SetArea(ref _identificationArea, value, "IdentificationArea"); }
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        internal void InvokeActionControlClicked(ControlViewModel control, int actionId)
        {
            var handler = this.ActionControlClicked;
            if (handler != null)
            {
                handler(this, new ActionControlClickedEventArgs(control, actionId));
            }
        }

        internal override void OnChildStateChanged()
        {
            this.UpdateStates();
        }

        /// <summary>
        /// Parent is set before the change check, so assigning the same area again still re-parents
        /// it. States are recomputed only when SetProperty reports a change.
        /// </summary>
        private void SetArea<T>(ref T field, T value, string propertyName) where T : ViewModelElement
        {
            if (value != null)
            {
                value.Parent = this;
            }
            if (this.SetProperty(ref field, value, propertyName))
            {
                this.UpdateStates();
            }
        }

        /// <summary>
        /// Applies the Auto* state flags: status area and navigation elements take the states of the views.
        /// </summary>
        private void UpdateStates()
        {
            // Without an application area there is no state source, so the status area and the
            // navigation elements keep whatever state they had.
            if (_applicationArea == null)
            {
                return;
            }
            if (_autoSetStatusAreaState && _statusArea != null)
            {
                _statusArea.ParameterState = _applicationArea.State;
            }
            if (_autoSetNavigationElementStates && _navigation != null)
            {
                this.SetElementStates(_navigation.RootElements);
            }
        }

        /// <summary>
        /// Walks the navigation tree depth first. An element whose ApplicationViewId matches no
        /// view keeps its own state, but its children are still visited. For example, a root with
        /// no view whose two children map to views A and B is left unchanged, and the children take
        /// the states of A and B.
        /// </summary>
        private void SetElementStates(IEnumerable<NavigationElementViewModel> elements)
        {
            foreach (var element in elements)
            {
                var view = _applicationArea.FindView(element.ApplicationViewId);
                if (view != null)
                {
                    element.State = view.State;
                }
                this.SetElementStates(element.ChildItems);
            }
        }
    }

    public class ActionControlClickedEventArgs : EventArgs
    {
        public ActionControlClickedEventArgs(ControlViewModel control, int actionId)
        {
            this.Control = control;
            this.ActionId = actionId;
        }

        public ControlViewModel Control { get; private set; }

        public int ActionId { get; private set; }
    }

    /// <summary>
    /// Turns help requests (Help button, F1) into a HelpRequest event carrying the help context id of the current view.
    /// </summary>
    public class OnlineHelpProvider
    {
        private readonly DtmUiViewModel _owner;

        internal OnlineHelpProvider(DtmUiViewModel owner)
        {
            _owner = owner;
        }

        public event EventHandler<OnlineHelpRequestedEventArgs> HelpRequest;

        /// <summary>
        /// Only a GenericApplicationViewViewModel carries a HelpContextId. With no application
        /// area, no current view or another view type, the request still goes out, with an empty
        /// id.
        /// </summary>
        public void RequestHelp()
        {
            string helpContextId = null;
            if (_owner.ApplicationArea != null)
            {
                var view = _owner.ApplicationArea.FindView(_owner.ApplicationArea.CurrentViewId) as GenericApplicationViewViewModel;
                if (view != null)
                {
                    helpContextId = view.HelpContextId;
                }
            }

            var handler = this.HelpRequest;
            if (handler != null)
            {
                // The ?? means handlers never receive a null id.
                handler(this, new OnlineHelpRequestedEventArgs(helpContextId ?? string.Empty));
            }
        }
    }

    public class OnlineHelpRequestedEventArgs : EventArgs
    {
        public OnlineHelpRequestedEventArgs(string helpContextId)
        {
            this.HelpContextId = helpContextId;
        }

        public string HelpContextId { get; private set; }
    }
}
