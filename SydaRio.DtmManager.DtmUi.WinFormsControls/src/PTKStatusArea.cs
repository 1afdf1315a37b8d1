/*
 * Status bar that shows a StatusAreaViewModel as eight bordered, auto-sized labels in one row.
 * Attaching subscribes to the model and fills the labels at once. Any property change refreshes
 * all eight. Releasing or disposing removes the subscription. Four of the labels are shown or
 * hidden by boolean flags on the model.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Status bar showing the texts of the status area view model; optional fields are hidden by their flags.
    /// </summary>
    public class PTKStatusArea : UserControl, IDtmUiArea<StatusAreaViewModel>
    {
        /// <summary>
        /// WrapContents off keeps the fields on one line even when they are wider than the control.
        /// </summary>
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        private readonly Label _connectionState = CreateField();
        private readonly Label _dataSource = CreateField();
        private readonly Label _communication = CreateField();
        private readonly Label _parameterState = CreateField();
        private readonly Label _deviceDiagnosisState = CreateField();
        private readonly Label _directMode = CreateField();
        private readonly Label _instanceDataSetState = CreateField();
        private readonly Label _userInfo = CreateField();

        public PTKStatusArea()
        {
            // The array order is the left-to-right order in the bar.
            _panel.Controls.AddRange(new Control[] { _connectionState, _dataSource, _communication, _parameterState, _deviceDiagnosisState, _directMode, _instanceDataSetState, _userInfo });
            this.Controls.Add(_panel);
        }

        [Browsable(false)]
        public StatusAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(StatusAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            this.ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            viewModelElement.PropertyChanged += this.HandlePropertyChanged;
            // Filled at once so the bar shows the current state without waiting for the first
            // change.
            this.UpdateFields();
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

        private static Label CreateField()
        {
            return new Label { AutoSize = true, BorderStyle = BorderStyle.Fixed3D, Margin = new Padding(1, 2, 1, 2) };
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is ignored: every change rewrites all fields, including the ones
            // that did not change.
            this.UpdateFields();
        }

        private void UpdateFields()
        {
            // Needs an attached model. It is only called from AttachViewModelElement and from the
            // handler, which is removed on release.
            var status = this.ViewModelElement;
            _connectionState.Text = status.ConnectionStateText;
            _dataSource.Text = status.DataSourceText;
            _communication.Text = status.CommunicationInProgressText;
            // Only communication, diagnosis state, direct mode and user info have visibility
            // flags; the other four fields always show. A FlowLayoutPanel leaves no space for
            // hidden labels.
            _communication.Visible = status.CommunicationInProgress;
            _parameterState.Text = status.ParameterStateText;
            _deviceDiagnosisState.Text = status.DeviceDiagnosisStateText;
            _deviceDiagnosisState.Visible = status.DeviceDiagnosisStateVisible;
            _directMode.Text = status.DirectModeText;
            _directMode.Visible = status.DirectMode;
            _instanceDataSetState.Text = status.InstanceDataSetStateText;
            _userInfo.Text = status.UserInfo;
            _userInfo.Visible = status.UserInfoVisible;
        }
    }
}
