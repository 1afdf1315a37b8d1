namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    partial class ActionArea
    {
        private System.ComponentModel.IContainer _components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.HelpRequested -= HandleHelpRequested;
                ReleaseViewModelElement();
            }
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
