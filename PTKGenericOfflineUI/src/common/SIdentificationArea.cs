using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTKGenericOfflineUI;
using System.ComponentModel;

namespace PTKGenericOfflineUI.common
{
    [System.CodeDom.Compiler.GeneratedCode("Visual Studio", "9.0.0.0")]
    public class SIdentificationArea : UserControl, IDtmUiArea<IdentificationAreaViewModel>
    {
        public SIdentificationArea()
        {
            InitializeComponent();
            ParentChanged += SIdentificationArea_ParentChanged;
            SIdentificationAreaViewModel viewModel = new SIdentificationAreaViewModel();

            AttachViewModelElement(viewModel);
        }

        void SIdentificationArea_ParentChanged(object sender, EventArgs e)
        {
            if ((sender as SIdentificationArea).Parent != null)
            {
                PTKGenericOfflineUI offlineUI = (sender as SIdentificationArea).Parent as PTKGenericOfflineUI;
                if(offlineUI !=null)
                {
                    // Re-adding to the same parent keeps one subscription.
                    offlineUI.NotifyIdentificationArea -= parent_NotifyIdentificationArea;
                    offlineUI.NotifyIdentificationArea += parent_NotifyIdentificationArea;
                }
            }
        }

        private void parent_NotifyIdentificationArea(object sender, EventArgs e)
        {
            PTKGenericOfflineUI parent = sender as PTKGenericOfflineUI;
            if (parent != null)
            {
                // Kept to one subscription however often the parent notifies.
                parent.NotifyIdentificationArea -= parent_NotifyIdentificationArea;
                parent.NotifyIdentificationArea += parent_NotifyIdentificationArea;
                string dir = new FileInfo(parent.ProfilePath).DirectoryName;
                _devicePictureBox.ImageLocation = dir + @"\" + parent.SmallImage;
                _companyLogoBox.ImageLocation = dir + @"\" + parent.CompanyImage;
                _deviceNameLabel.Text = parent.ProductName;
                _deviceDescriptionLabel.Text = parent.ProductDescription;
                _dtmSpecificLineLabel.Text = parent.ProductSpecificLine;
            }
        }


        #region Fields, Properties


        [Browsable(false)]
        public IdentificationAreaViewModel ViewModelElement { get; private set; }

        private const int Spacing = 8;
        private const string DtmSpecificAreaHostId = "DtmSpecificAreaHost";

        #endregion //Fields/Properties

        [Category("Design")]
        public PictureBoxSizeMode CompanyLogoSizeMode
        {
            get { return this._companyLogoBox.SizeMode; }
            set { this._companyLogoBox.SizeMode = value; }
        }

        [Category("Design")]
        public PictureBoxSizeMode DevicePictureSizeMode
        {
            get { return this._devicePictureBox.SizeMode; }
            set { this._devicePictureBox.SizeMode = value; }
        }

        [Browsable(false)]
        public Control DtmSpecificArea
        {
            get
            {
                return this.GetDtmSpecificAreaControl();
            }
            set
            {
                this.SetDtmSpecificArea(value);
            }
        }
        #region Public Methods

        public void AttachViewModelElement(IdentificationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;
            this.ViewModelElement.PropertyChanged += ViewModelElement_PropertyChanged;
            _deviceNameLabel.Text = this.ViewModelElement.DeviceName;
            _deviceDescriptionLabel.Text = this.ViewModelElement.DeviceType;
            _dtmSpecificLineLabel.Text = this.ViewModelElement.DtmSpecificLine;
            // The line carries the device picture and the company logo, separated by "::".
            if (ViewModelElement.DtmSpecificLine != null && ViewModelElement.DtmSpecificLine.Contains("::"))
            {
                var images = ViewModelElement.DtmSpecificLine.Split(new string[] { "::" }, StringSplitOptions.None);
                _devicePictureBox.ImageLocation = images[(images.Length - 2)];
                _companyLogoBox.ImageLocation = images[(images.Length - 1)];
            }
        }

        void ViewModelElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                _dtmSpecificLineLabel.DataBindings.Clear();
                _deviceNameLabel.DataBindings.Clear();
                _deviceDescriptionLabel.DataBindings.Clear();

                this.ViewModelElement.PropertyChanged -= ViewModelElement_PropertyChanged;
                this.ViewModelElement = null;
            }
        }

        private Control GetDtmSpecificAreaControl()
        {
            const string hostId = DtmSpecificAreaHostId;

            if (this.Controls.ContainsKey(hostId))
            {
                Control host = this.Controls[hostId];
                if (host.Controls.Count == 1)
                {
                    return host.Controls[0];
                }
            }
            return null;
        }

        private Control GetOrCreateDtmSpecificAreaHost()
        {
            const string hostId = DtmSpecificAreaHostId;
            if (this.Controls.ContainsKey(hostId))
                return this.Controls[hostId];

            // adjust label widths
            int centerLimit = this.Width / 2;
            int labelWidth = Math.Max(1, centerLimit - this._deviceNameLabel.Left - Spacing);
            this._deviceNameLabel.Width = this._deviceDescriptionLabel.Width = this._dtmSpecificLineLabel.Width = labelWidth;

            // adjust DTM specific area
            int specWidth = Math.Max(1, this._companyLogoBox.Left - centerLimit - Spacing);
            Panel host = new Panel
            {
                Name = hostId,
                Top = 0,
                Height = this.Height,
                Left = centerLimit,
                Width = specWidth,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            this.Controls.Add(host);
            return host;
        }

        private void RemoveDtmSpecificAreaHost()
        {
            const string hostId = DtmSpecificAreaHostId;

            if (!this.Controls.ContainsKey(hostId))
                return;

            Control host = this.Controls[hostId];
            this.Controls.Remove(host);
            host.Dispose();

            // adjust label widths
            int labelWidth = Math.Max(1, this._companyLogoBox.Left - this._deviceNameLabel.Left - Spacing);
            this._deviceNameLabel.Width = this._deviceDescriptionLabel.Width = this._dtmSpecificLineLabel.Width = labelWidth;
        }

        private void SetDtmSpecificArea(Control control)
        {
            if (control == null)
            {
                this.RemoveDtmSpecificAreaHost();
                return;
            }

            Control host = this.GetOrCreateDtmSpecificAreaHost();
            host.Controls.Clear();
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
        }
        #endregion //Public Methods

        protected override void Dispose(bool disposing)
        {
            this.ReleaseViewModelElement();
            if (disposing && this._components != null)
            {
                this._components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._devicePictureBox = new PictureBox();
            this._companyLogoBox = new PictureBox();
            this._deviceNameLabel = new Label();
            this._deviceDescriptionLabel = new Label();
            this._dtmSpecificLineLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)this._devicePictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this._companyLogoBox).BeginInit();
            this.SuspendLayout();
            // 
            // _devicePictureBox
            // 
            this._devicePictureBox.Location = new Point(8, 8);
            this._devicePictureBox.Name = "_devicePictureBox";
            this._devicePictureBox.Size = new Size(64, 64);
            this._devicePictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this._devicePictureBox.TabIndex = 0;
            this._devicePictureBox.TabStop = false;
            // 
            // _companyLogoBox
            // 
            this._companyLogoBox.Dock = DockStyle.Right;
            this._companyLogoBox.Location = new Point(442, 0);
            this._companyLogoBox.Name = "_companyLogoBox";
            this._companyLogoBox.Size = new Size(160, 80);
            this._companyLogoBox.TabIndex = 1;
            this._companyLogoBox.TabStop = false;
            // 
            // _deviceNameLabel
            // 
            this._deviceNameLabel.Location = new Point(80, 8);
            this._deviceNameLabel.Name = "_deviceNameLabel";
            this._deviceNameLabel.Size = new Size(242, 14);
            this._deviceNameLabel.TabIndex = 2;
            this._deviceNameLabel.Text = "Device Name";
            // 
            // _deviceDescriptionLabel
            // 
            this._deviceDescriptionLabel.Location = new Point(80, 33);
            this._deviceDescriptionLabel.Name = "_deviceDescriptionLabel";
            this._deviceDescriptionLabel.Size = new Size(242, 14);
            this._deviceDescriptionLabel.TabIndex = 3;
            this._deviceDescriptionLabel.Text = "Device Description";
            // 
            // _dtmSpecificLineLabel
            // 
            this._dtmSpecificLineLabel.Location = new Point(80, 58);
            this._dtmSpecificLineLabel.Name = "_dtmSpecificLineLabel";
            this._dtmSpecificLineLabel.Size = new Size(240, 14);
            this._dtmSpecificLineLabel.TabIndex = 4;
            this._dtmSpecificLineLabel.Text = "DTM Specific Line (optional)";
            // 
            // SIdentificationArea
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this._companyLogoBox);
            this.Controls.Add(this._dtmSpecificLineLabel);
            this.Controls.Add(this._deviceDescriptionLabel);
            this.Controls.Add(this._deviceNameLabel);
            this.Controls.Add(this._devicePictureBox);
            this.Name = "SIdentificationArea";
            this.Size = new Size(602, 80);
            ((System.ComponentModel.ISupportInitialize)this._devicePictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)this._companyLogoBox).EndInit();
            this.ResumeLayout(false);
        }

        private IContainer _components;
        private PictureBox _devicePictureBox;
        private PictureBox _companyLogoBox;
        private Label _deviceNameLabel;
        private Label _deviceDescriptionLabel;
        private Label _dtmSpecificLineLabel;
    }
}
