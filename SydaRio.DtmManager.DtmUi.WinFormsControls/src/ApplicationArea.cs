/*
 * Displays one application view at a time, chosen by the attached view model's CurrentViewId.
 * Views are created lazily through the UiManager required from this control and cached per view
 * model. Switching views only toggles Visible. A change of ApplicationViews, a release or disposal
 * releases, removes and disposes every cached view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Shows the application view whose id is the view model's CurrentViewId. Views are created once through the
    /// UiManager found in the parent chain and kept while the view model is attached.
    /// </summary>
    public class ApplicationArea : UserControl, IDtmUiArea<ApplicationAreaViewModel>
    {
        /// <summary>
        /// Cache keyed by view model. A null entry records that the UiManager produced no control,
        /// so creation is not retried for that view.
        /// </summary>
        private readonly Dictionary<ApplicationViewBaseViewModel, Control> _views = new Dictionary<ApplicationViewBaseViewModel, Control>();

        [Browsable(false)]
        public ApplicationAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ApplicationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            // Releasing also drops views built for the previous view model, so a re-attach starts
            // with an empty cache.
            this.ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            viewModelElement.PropertyChanged += this.HandlePropertyChanged;
            this.ShowCurrentView();
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this.ViewModelElement.PropertyChanged -= this.HandlePropertyChanged;
                this.ViewModelElement = null;
            }
            this.RemoveViews();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseViewModelElement();
            }
            base.Dispose(disposing);
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ApplicationViews")
            {
                // The list of views was replaced, so cached controls for the old view models are
                // discarded before the current one is shown.
                this.RemoveViews();
            }
            // A null or empty name means every property may have changed, so the current view is
            // shown again without discarding the cache.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "ApplicationViews" || e.PropertyName == "CurrentViewId")
            {
                this.ShowCurrentView();
            }
        }

        /// <summary>
        /// Shows the current view, creating it on first use; throws MissingUiManagerException when no UiManager hosts this area.
        /// </summary>
        private void ShowCurrentView()
        {
            var viewModel = this.ViewModelElement.FindView(this.ViewModelElement.CurrentViewId);
            Control view = null;
            // When no view matches CurrentViewId, view stays null and the loop below hides every
            // cached view.
            if (viewModel != null && !_views.TryGetValue(viewModel, out view))
            {
                var uiManager = UiManager.Required(this);
                view = uiManager.CreateControl(viewModel, this);
                if (view != null)
                {
                    view.Dock = DockStyle.Fill;
                }
                _views[viewModel] = view;
            }

            foreach (var shown in _views.Values)
            {
                if (shown != null)
                {
                    // Exactly the current view is visible; a cached one is shown again without
                    // being rebuilt.
                    shown.Visible = shown == view;
                }
            }
        }

        private void RemoveViews()
        {
            foreach (var view in _views.Values)
            {
                if (view != null)
                {
                    ((IDtmUiArea)view).ReleaseViewModelElement();
                    this.Controls.Remove(view);
                    view.Dispose();
                }
            }
            _views.Clear();
        }
    }
}
