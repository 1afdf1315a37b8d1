using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Button of the action area; its text and enabled state follow the button view model.
    /// </summary>
    public class ActionAreaButton : Button, IDtmUiArea<ActionAreaButtonViewModel>
    {
        /// <summary>
        /// True for custom buttons (left-aligned, hidden when they would overlap the standard buttons).
        /// </summary>
        public bool IsCustomButton { get; set; }

        [Browsable(false)]
        public ActionAreaButtonViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ActionAreaButtonViewModel viewModelElement)
        {
            this.ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            viewModelElement.PropertyChanged += this.HandlePropertyChanged;
            this.Text = viewModelElement.Text;
            this.Enabled = viewModelElement.Enabled;
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this.ViewModelElement.PropertyChanged -= this.HandlePropertyChanged;
                this.ViewModelElement = null;
            }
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
            this.Text = this.ViewModelElement.Text;
            this.Enabled = this.ViewModelElement.Enabled;
        }
    }
}
