using System;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace DtmUiExample
{
    /// <summary>
    /// Window showing the identification area, an application view with an IP address field and the action area
    /// with a standard and a custom button; the line at the bottom reports the address taken and the buttons clicked.
    /// </summary>
    public class ExampleForm : Form
    {
        private readonly Label _report = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };

        public ExampleForm()
        {
            this.Text = "DtmUi example";
            this.Size = new Size(640, 320);

            // View models: the IP address control in one application view, the three areas under a DtmUiViewModel.
            var ipAddress = new IpAddressControlViewModel { Label = "IP address", Value = "192.168.0.10" };
            var view = new GenericApplicationViewViewModel { ApplicationViewId = "Network" };
            view.SetControls(new ControlViewModel[] { ipAddress });
            var viewModel = new DtmUiViewModel
            {
                LogService = new LogService(),
                IdentificationArea = new IdentificationAreaViewModel { DeviceName = "Example device", DeviceType = "Pressure transmitter", DtmSpecificLine = "Tag PT-101" },
                ApplicationArea = new ApplicationAreaViewModel(),
                ActionArea = new ActionAreaViewModel()
            };
            viewModel.ApplicationArea.SetApplicationViews(new[] { view });
            viewModel.ApplicationArea.CurrentViewId = view.ApplicationViewId;
            viewModel.ActionArea.SetStandardButtons(new[] { new ActionAreaStandardButtonViewModel { Text = "Apply", ButtonId = StandardActionButtonId.Apply } });
            viewModel.ActionArea.SetCustomButtons(new[] { new ActionAreaCustomButtonViewModel { Text = "Ping device", State = "ping" } });

            ipAddress.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Value")
                {
                    _report.Text = "IP address: " + ipAddress.Value;
                }
            };
            viewModel.ActionArea.StandardButtonActivated += (sender, e) => _report.Text = "Standard button: " + e.Id;
            viewModel.ActionArea.CustomButtonActivated += (sender, e) => _report.Text = "Custom button: " + e.State;

            // The UiManager creates the application view and its controls from the registered templates.
            var uiManager = new UiManager(this, viewModel.HelpProvider, viewModel.LogService, Application.StartupPath);
            uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            uiManager.RegisterControlTemplate(new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());
            this.FormClosed += (sender, e) => uiManager.Dispose();

            // Added last, the report line is docked first, at the very bottom.
            var applicationArea = new ApplicationArea { Dock = DockStyle.Fill };
            var identificationArea = new IdentificationArea { Dock = DockStyle.Top };
            var actionArea = new ActionArea { Dock = DockStyle.Bottom, Height = 48 };
            this.Controls.Add(applicationArea);
            this.Controls.Add(identificationArea);
            this.Controls.Add(actionArea);
            this.Controls.Add(_report);
            identificationArea.AttachViewModelElement(viewModel.IdentificationArea);
            applicationArea.AttachViewModelElement(viewModel.ApplicationArea);
            actionArea.AttachViewModelElement(viewModel.ActionArea);
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
