using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The application views of a DTM user interface and the id of the one shown.
    /// </summary>
    public class ApplicationAreaViewModel : ViewModelElement
    {
        private ReadOnlyCollection<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>().AsReadOnly();
        private string _currentViewId;

        public ReadOnlyCollection<ApplicationViewBaseViewModel> ApplicationViews { get { return _applicationViews; } }

        /// <summary>
        /// Id of the application view to show; the ApplicationArea control follows it.
        /// </summary>
        public string CurrentViewId { get { return _currentViewId; } set { this.SetProperty(ref _currentViewId, value, "CurrentViewId"); } }

        public bool EnableIconTooltip { get; set; }

        /// <summary>
        /// Combined parameter state of all application views.
        /// </summary>
        internal ParameterState State
        {
            get { return ApplicationViewBaseViewModel.Combine(_applicationViews.Select(v => v.State)); }
        }

        public void SetApplicationViews(IEnumerable<ApplicationViewBaseViewModel> applicationViews)
        {
            this.SetProperty(ref _applicationViews, this.Adopt(applicationViews), "ApplicationViews");
            this.OnChildStateChanged();
        }

        public ControlViewModel[] FindControlsByTag(string tag)
        {
            return _applicationViews.SelectMany(v => v.FindControlsByTag(tag)).ToArray();
        }

        /// <summary>
        /// The top-level application view with the given id; null if none.
        /// </summary>
        internal ApplicationViewBaseViewModel FindView(string applicationViewId)
        {
            return applicationViewId == null ? null : _applicationViews.FirstOrDefault(v => v.ApplicationViewId == applicationViewId);
        }
    }

    /// <summary>
    /// Base of application views: id and the combined parameter state of the controls in the view.
    /// </summary>
    public abstract class ApplicationViewBaseViewModel : ViewModelElement
    {
        private ParameterState _state = ParameterState.Unchanged;

        public string ApplicationViewId { get; set; }

        public ParameterState State { get { return _state; } }

        public abstract ControlViewModel[] FindControlsByTag(string tag);

        internal abstract IEnumerable<ParameterState> ChildStates { get; }

        internal override void OnChildStateChanged()
        {
            this.SetProperty(ref _state, Combine(this.ChildStates), "State");
            base.OnChildStateChanged();
        }

        /// <summary>
        /// Set state from parameter or set states: any invalid and any changed give ChangedInValid, invalid alone
        /// ParameterSetInvalid, changed alone Changed, else Unchanged.
        /// </summary>
        internal static ParameterState Combine(IEnumerable<ParameterState> states)
        {
            bool invalid = false, changed = false;
            foreach (var state in states)
            {
                invalid |= state == ParameterState.Invalid || state == ParameterState.ParameterSetInvalid || state == ParameterState.ChangedInValid;
                changed |= state == ParameterState.Modified || state == ParameterState.Changed || state == ParameterState.ChangedInValid;
            }
            if (invalid)
            {
                return changed ? ParameterState.ChangedInValid : ParameterState.ParameterSetInvalid;
            }
            return changed ? ParameterState.Changed : ParameterState.Unchanged;
        }
    }

    /// <summary>
    /// Application view holding controls.
    /// </summary>
    public class ApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private ReadOnlyCollection<ControlViewModel> _controls = new List<ControlViewModel>().AsReadOnly();

        public ReadOnlyCollection<ControlViewModel> Controls { get { return _controls; } }

        public void SetControls(IEnumerable<ControlViewModel> controls)
        {
            this.SetProperty(ref _controls, this.Adopt(controls), "Controls");
            this.OnChildStateChanged();
        }

        public override ControlViewModel[] FindControlsByTag(string tag)
        {
            return _controls.Where(c => c.Tag == tag).ToArray();
        }

        internal override IEnumerable<ParameterState> ChildStates
        {
            // An invalid control that is also modified counts as both.
            get { return _controls.OfType<ParameterControlViewModel>().SelectMany(c => new[] { c.State, c.Modified ? ParameterState.Modified : ParameterState.Normal }); }
        }
    }

    /// <summary>
    /// Application view laid out by GenericApplicationView.
    /// </summary>
    public class GenericApplicationViewViewModel : ApplicationViewViewModel
    {
        public bool AutoSizeLabels { get; set; }

        public string HelpContextId { get; set; }

        public string Label { get; set; }

        public LayoutManager LayoutManager { get; set; }

        /// <summary>
        /// Draws a line between the columns of the view.
        /// </summary>
        public bool VerticalDivider { get; set; }
    }

    /// <summary>
    /// Application view holding other application views, one per tab.
    /// </summary>
    public class TabbedApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private ReadOnlyCollection<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>().AsReadOnly();

        public ReadOnlyCollection<ApplicationViewBaseViewModel> ApplicationViews { get { return _applicationViews; } }

        public void SetApplicationViews(IEnumerable<ApplicationViewBaseViewModel> applicationViews)
        {
            this.SetProperty(ref _applicationViews, this.Adopt(applicationViews), "ApplicationViews");
            this.OnChildStateChanged();
        }

        public override ControlViewModel[] FindControlsByTag(string tag)
        {
            return _applicationViews.SelectMany(v => v.FindControlsByTag(tag)).ToArray();
        }

        internal override IEnumerable<ParameterState> ChildStates
        {
            get { return _applicationViews.Select(v => v.State); }
        }
    }

    /// <summary>
    /// Tabbed application view shown by GenericTabbedApplicationView.
    /// </summary>
    public class GenericTabbedApplicationViewViewModel : TabbedApplicationViewViewModel
    {
    }
}
