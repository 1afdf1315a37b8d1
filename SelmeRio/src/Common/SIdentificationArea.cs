using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace SelmeRio.Common
{
    /// <summary>
    /// Extends the main IdentificationAreaViewModel with some other parameters specific for this sample DTM.
    /// </summary>
    public class SIdentificationAreaViewModel : IdentificationAreaViewModel
    {
        private string deviceImagePath;
        private string companyImagePath;
        private string identityValue;

        /// <summary>
        /// Identification information in xml format
        /// Contains all of the identification information for the device.
        /// </summary>
        public string IdentityValue
        {
            get { return identityValue; }

            set
            {
                this.SetProperty<string>(ref this.identityValue, value, PropertyNames.IDENTITY_VALUE);
                SetCompanyImagePath();
            }
        }

        /// <summary>
        /// Gets the Company Image path from Indetity XML.
        /// </summary>
        private void SetCompanyImagePath()
        {
            var identityDocument = new System.Xml.XmlDocument();
            identityDocument.XmlResolver = null;
            identityDocument.LoadXml(this.IdentityValue);
            System.Xml.XmlNode deviceNode = identityDocument.SelectSingleNode("/Identity/DeviceInfo");
            if (deviceNode != null && deviceNode.Attributes["CompanyLogo"] != null)
            {
                this.CompanyImagePath = deviceNode.Attributes["CompanyLogo"].Value;
            }
        }

        /// <summary>
        /// Additional DeviceType property which stores the name of the file which contains the device type.
        /// </summary>
        public string DeviceImagePath
        {
            get
            {
                return this.deviceImagePath;
            }

            set
            {
                this.deviceImagePath = value;
            }

        }

        /// <summary>
        /// Additional CompanyImage property which stores the company image's file name.
        /// </summary>
        public string CompanyImagePath
        {
            get
            {
                return this.companyImagePath;
            }

            set
            {
                this.companyImagePath = value;
            }

        }

        /// <summary>
        /// Static class holding constant names for the properties of DeviceInfoViewModel, in order to avoid magic strings.
        /// </summary>
        public static class PropertyNames
        {
            public const string IDENTITY_VALUE = "IdentityValue";
        }


    }

    /// <summary>
    /// Sample implementation of a user control for the identification area.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Visual Studio", "9.0.0.0")]
    public class SIdentificationArea : UserControl, IDtmUiArea<IdentificationAreaViewModel>
    {
        private const int Spacing = 8;

        private const string DtmSpecificAreaHostId = "DtmSpecificAreaHost";

        #region VisualStudio define components

        private System.ComponentModel.IContainer _components;
        private System.Windows.Forms.PictureBox _devicePictureBox;
        private System.Windows.Forms.PictureBox _companyLogoBox;
        private System.Windows.Forms.Label _deviceNameLabel;
        private System.Windows.Forms.Label _deviceDescriptionLabel;
        private System.Windows.Forms.Label _dtmSpecificLineLabel;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SIdentificationArea" /> class.
        /// </summary>
        public SIdentificationArea()
        {
            this.InitializeComponent();
            this.ParentChanged+=new EventHandler(SIdentificationArea_ParentChanged);
            var sIdentificationAreaViewModel = new SIdentificationAreaViewModel();
            this.AttachViewModelElement(sIdentificationAreaViewModel);
        }

        private void SIdentificationArea_ParentChanged(object sender, EventArgs e)
        {
            if (((SIdentificationArea)sender).Parent != null)
            {
                var hostUi = ((SIdentificationArea)sender).Parent as GenericCustomUI;
                if (hostUi != null)
                {
                    // Re-adding to the same parent keeps one subscription.
                    hostUi.NotifyIdentificationArea -= new EventHandler(parent_NotifyIdentificationArea);
                    hostUi.NotifyIdentificationArea += new EventHandler(parent_NotifyIdentificationArea);
                }
            }
        }

        void parent_NotifyIdentificationArea(object sender, EventArgs e)
        {
            var hostUi = sender as GenericCustomUI;
            if (hostUi != null)
            {
                // Kept to one subscription however often the parent notifies.
                hostUi.NotifyIdentificationArea -= new EventHandler(parent_NotifyIdentificationArea);
                hostUi.NotifyIdentificationArea += new EventHandler(parent_NotifyIdentificationArea);

                var path = new System.IO.FileInfo(hostUi.ProfilePath).DirectoryName;
                _devicePictureBox.ImageLocation = path + '\\' + hostUi.SmallImage;
                _companyLogoBox.ImageLocation = path + '\\' + hostUi.CompanyImage;

                _deviceNameLabel.Text = hostUi.ProductName;
                _deviceDescriptionLabel.Text = hostUi.ProductDescription;
                _dtmSpecificLineLabel.Text = hostUi.ProductSpecificLine;
            }
        }


        /// <summary>
        /// Gets the ViewModel represented by the view.
        /// </summary>
        [Browsable(false)]
        public IdentificationAreaViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// Sets the size mode used in the company logo image box.
        /// </summary>
        [Category("Design")]
        public PictureBoxSizeMode CompanyLogoSizeMode
        {
            get { return this._companyLogoBox.SizeMode; }
            set { this._companyLogoBox.SizeMode = value; }
        }

        /// <summary>
        /// Sets the size mode used in the device picture image box.
        /// </summary>
        [Category("Design")]
        public PictureBoxSizeMode DevicePictureSizeMode
        {
            get { return this._devicePictureBox.SizeMode; }
            set { this._devicePictureBox.SizeMode = value; }
        }

        /// <summary>
        /// Custom controls which are placed dynamically in the center of the control.
        /// </summary>
        [Browsable(false)]
        public Control DtmSpecificArea
        {
            get { return this.GetDtmSpecificAreaControl(); } set { this.SetDtmSpecificArea(value); }
        }

        /// <summary>
        /// Attaches the view model element to the view.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void AttachViewModelElement(IdentificationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            this.ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;
            this.ViewModelElement.PropertyChanged += this.ViewModelElement_PropertyChanged;

            // Update individual fields or custom controls manually.
            this._deviceNameLabel.Text = this.ViewModelElement.DeviceName;
            this._deviceDescriptionLabel.Text = this.ViewModelElement.DeviceType;
            this._dtmSpecificLineLabel.Text = this.ViewModelElement.DtmSpecificLine;
            if (ViewModelElement.DtmSpecificLine != null)
            {

                string[] arr = ViewModelElement.DtmSpecificLine.Split(new string[] { "::" }, StringSplitOptions.None);
                if (arr.Length >= 2)
                {
                    this._devicePictureBox.ImageLocation = arr[arr.Length - 2];
                    this._companyLogoBox.ImageLocation = arr[arr.Length - 1];
                }
            }
        }

        private void ViewModelElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
        }


        /// <summary>
        /// Releases the currently attached view model from the view and unbinds it from controls it it bound to.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this._dtmSpecificLineLabel.DataBindings.Clear();
                this._deviceNameLabel.DataBindings.Clear();
                this._deviceDescriptionLabel.DataBindings.Clear();
                this.ViewModelElement.PropertyChanged -= this.ViewModelElement_PropertyChanged;
                this.ViewModelElement = null;
            }
        }

        /// <summary>
        /// Returns the dtm specific control if any custom controls have been placed using the SetDtmSpecificArea method.
        /// </summary>
        /// <returns></returns>
        private Control GetDtmSpecificAreaControl()
        {
            if (!this.Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return null;
            }

            Control result = this.Controls[DtmSpecificAreaHostId];

            if (result.Controls.Count == 1)
            {
                return result.Controls[0];
            }

            return null;
        }

        /// <summary>
        /// Returns the panel that is hosting any custom controls passed to the SetDtmSpecificArea method, creating it if it does not exist.
        /// </summary>
        /// <returns>Returns the panel</returns>
        private Control GetOrCreateDtmSpecificAreaHost()
        {
            if (this.Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return this.Controls[DtmSpecificAreaHostId];
            }

            // Device info will span from the left margin to half the identity area, 
            // apart from the identity area spacing (Spacing) and the margin to the control box (Spacing).
            var rightSideStart = this.Width / 2;
            var namesWidth = Math.Max(1, rightSideStart - this._deviceNameLabel.Left - Spacing);
            this._deviceNameLabel.Width = this._deviceDescriptionLabel.Width = this._dtmSpecificLineLabel.Width = namesWidth;

            // The control area has to be between the DTM specific line and the company logo.
            var controlWidth = Math.Max(1, this._companyLogoBox.Left - rightSideStart - Spacing);

            Panel panel = new Panel
                              {
                                  Name = DtmSpecificAreaHostId,
                                  Top = 0,
                                  Height = this.Height,
                                  Left = rightSideStart,
                                  Width = controlWidth,
                                  Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
                              };


            this.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Removes and disposes any hosting panel created by the GetOrCreateDtmSpecificAreaHost method.
        /// </summary>
        private void RemoveDtmSpecificAreaHost()
        {
            if (!this.Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return;
            }

            Control panelControl = this.Controls[DtmSpecificAreaHostId];

            this.Controls.Remove(panelControl);
            panelControl.Dispose();

            // Adjust the widths of the labels.
            var namesWidth = Math.Max(1, this._companyLogoBox.Left - this._deviceNameLabel.Left - Spacing);
            this._deviceNameLabel.Width = this._deviceDescriptionLabel.Width = this._dtmSpecificLineLabel.Width = namesWidth;
        }

        /// <summary>
        /// Sets the DTM specific area control.
        /// </summary>
        /// <param name="control">The control.</param>
        private void SetDtmSpecificArea(Control control)
        {
            if (control == null)
            {
                this.RemoveDtmSpecificAreaHost();
                return;
            }

            var panelControl = this.GetOrCreateDtmSpecificAreaHost();

            // Any existing controls should be removed.
            panelControl.Controls.Clear();

            // The control should dock by default but it is up to the DTM developers to decide which appearance the hosts should have.
            control.Dock = DockStyle.Fill;
            panelControl.Controls.Add(control);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this._components != null))
            {
                this._components.Dispose();
            }
            base.Dispose(disposing);

        }

        private void InitializeComponent()
        {
            this._deviceNameLabel = new System.Windows.Forms.Label();
            this._deviceDescriptionLabel = new System.Windows.Forms.Label();
            this._dtmSpecificLineLabel = new System.Windows.Forms.Label();
            this._companyLogoBox = new System.Windows.Forms.PictureBox();
            this._devicePictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._companyLogoBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _deviceNameLabel
            // 
            this._deviceNameLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._deviceNameLabel.Location = new System.Drawing.Point(80, 8);
            this._deviceNameLabel.Name = "_deviceNameLabel";
            this._deviceNameLabel.Size = new System.Drawing.Size(240, 14);
            this._deviceNameLabel.TabIndex = 2;
            this._deviceNameLabel.Text = "Device Name";
            // 
            // _deviceDescriptionLabel
            // 
            this._deviceDescriptionLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._deviceDescriptionLabel.Location = new System.Drawing.Point(80, 33);
            this._deviceDescriptionLabel.Name = "_deviceDescriptionLabel";
            this._deviceDescriptionLabel.Size = new System.Drawing.Size(240, 14);
            this._deviceDescriptionLabel.TabIndex = 3;
            this._deviceDescriptionLabel.Text = "Device Description";
            // 
            // _dtmSpecificLineLabel
            // 
            this._dtmSpecificLineLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._dtmSpecificLineLabel.Location = new System.Drawing.Point(80, 58);
            this._dtmSpecificLineLabel.Name = "_dtmSpecificLineLabel";
            this._dtmSpecificLineLabel.Size = new System.Drawing.Size(240, 14);
            this._dtmSpecificLineLabel.TabIndex = 4;
            this._dtmSpecificLineLabel.Text = "DTM Specific Line (optional)";
            // 
            // _companyLogoBox
            // 
            this._companyLogoBox.BackColor = System.Drawing.SystemColors.Window;
            this._companyLogoBox.Dock = DockStyle.Right;
            this._companyLogoBox.Location = new System.Drawing.Point(440, 0);
            this._companyLogoBox.Name = "_companyLogoBox";
            this._companyLogoBox.Size = new System.Drawing.Size(160, 80);
            this._companyLogoBox.TabIndex = 1;
            this._companyLogoBox.TabStop = false;
            // 
            // _devicePictureBox
            // 
            this._devicePictureBox.Location = new System.Drawing.Point(8, 8);
            this._devicePictureBox.Name = "_devicePictureBox";
            this._devicePictureBox.Size = new System.Drawing.Size(64, 64);
            this._devicePictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this._devicePictureBox.TabIndex = 0;
            this._devicePictureBox.TabStop = false;
            // 
            // SIdentificationArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this._dtmSpecificLineLabel);
            this.Controls.Add(this._deviceDescriptionLabel);
            this.Controls.Add(this._deviceNameLabel);
            this.Controls.Add(this._companyLogoBox);
            this.Controls.Add(this._devicePictureBox);
            this.Name = "SIdentificationArea";
            this.Size = new System.Drawing.Size(600, 80);
            ((System.ComponentModel.ISupportInitialize)(this._companyLogoBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
