using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Dtm UI area for displaying DTM identification information.
    /// </summary>
    public partial class IdentificationArea : UserControl, IDtmUiArea<IdentificationAreaViewModel>
    {
        /// <summary>
        /// Gap in pixels kept between the labels, the specific-area host and the company logo when
        /// widths are recomputed.
        /// </summary>
        private const int Spacing = 8;
        /// <summary>
        /// Control name used to find the host panel again in Controls; at most one host exists
        /// because creation first looks it up by this name.
        /// </summary>
        private const string DtmSpecificAreaHostId = "DtmSpecificAreaHost";

        public IdentificationArea()
        {
            // The constructor attaches a fresh view model, so ViewModelElement is never null right
            // after construction and the labels are bound from the start.
            InitializeComponent();

            AttachViewModelElement(new IdentificationAreaViewModel());
        }

        /// <summary>
        /// Gets the view model that is attached to this area 
        /// </summary>
        /// <value>The view model of type <see cref="IdentificationAreaViewModel"/> that is attached to this area.</value>
        [Browsable( false )]
        public IdentificationAreaViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// Gets or sets the company logo image.
        /// </summary>
        /// <value>The image that is displayed as the company logo.</value>
        [Category( "Design" )]
        public Image CompanyLogo
        {
            get { return this._companyLogoBox.Image; }
            set { this._companyLogoBox.Image = value; }
        }

        /// <summary>
        /// Gets or sets the device picture image.
        /// </summary>
        /// <value>The image that is displayed as the device picture.</value>
        [Category( "Design" )]
        public Image DevicePicture
        {
            get { return this._devicePictureBox.Image; }
            set { this._devicePictureBox.Image = value; }
        }

        /// <summary>
        /// Gets or sets the size mode of the company logo.
        /// </summary>
        /// <value>The size mode used to draw the company logo.</value>
        [Category( "Design" )]
        public PictureBoxSizeMode CompanyLogoSizeMode
        {
            get { return this._companyLogoBox.SizeMode; }
            set { this._companyLogoBox.SizeMode = value; }
        }

        /// <summary>
        /// Gets or sets the size mode of the device picture.
        /// </summary>
        /// <value>The size mode used to draw the device picture.</value>
        [Category( "Design" )]
        public PictureBoxSizeMode DevicePictureSizeMode
        {
            get { return this._devicePictureBox.SizeMode; }
            set { this._devicePictureBox.SizeMode = value; }
        }

        /// <summary>
        /// Gets or sets the DTM specific area.
        /// </summary>
        /// <value>The control that displays DTM specific identification information.</value>
        [Browsable(false)]
        public Control DtmSpecificArea
        {
            get
            {
                return GetDtmSpecificAreaControl();
            }
            set
            {
                SetDtmSpecificArea( value );
            }
        }

        /// <summary>
        /// Attaches the view model element to be displayed in this dtm ui area.
        /// </summary>
        /// <param name="viewModelElement">The view model element of type <see cref="IdentificationAreaViewModel"/>.</param>
        public void AttachViewModelElement(IdentificationAreaViewModel viewModelElement)
        {
            if(viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            // Releasing first clears the old bindings; without it a second Binding on the same
            // "Text" property would make DataBindings.Add throw.
            ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;

            // OnPropertyChanged with formatting off: label Text follows the view model's
            // DtmSpecificLine, DeviceName and DeviceType as they change.
            var textBinding = new Binding("Text", ViewModelElement, "DtmSpecificLine", false, DataSourceUpdateMode.OnPropertyChanged);
            this._dtmSpecificLineLabel.DataBindings.Add(textBinding);

            textBinding = new Binding("Text", ViewModelElement, "DeviceName", false, DataSourceUpdateMode.OnPropertyChanged);
            this._deviceNameLabel.DataBindings.Add(textBinding);

            textBinding = new Binding("Text", ViewModelElement, "DeviceType", false, DataSourceUpdateMode.OnPropertyChanged);
            this._deviceDescriptionLabel.DataBindings.Add(textBinding);
        }

        /// <summary>
        /// Releases the currently attached view model element.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this._dtmSpecificLineLabel.DataBindings.Clear();
                this._deviceNameLabel.DataBindings.Clear();
                this._deviceDescriptionLabel.DataBindings.Clear();

                this.ViewModelElement = null;
            }
        }

        /// <summary>
        /// Returns the hosted control only when the host panel exists and holds exactly one child;
        /// otherwise null.
        /// </summary>
        private Control GetDtmSpecificAreaControl()
        {
            if (!Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return null;
            }

            var host = Controls[DtmSpecificAreaHostId];
            if (host.Controls.Count == 1)
            {
                return host.Controls[0];
            }
            return null;
        }

        /// <summary>
        /// Creating the host splits the control at its centre. Example with the designer sizes
        /// (width 600, labels at 80, logo at 528): labels shrink to 600/2 - 80 - 8 = 212 and the
        /// host spans from 300 with width 528 - 300 - 8 = 220.
        /// </summary>
        private Control GetOrCreateDtmSpecificAreaHost()
        {
            if (Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return Controls[DtmSpecificAreaHostId];
            }

            int centerOfControl = Width / 2;

            // Max(1, ...) keeps widths positive when the control is too narrow for the computed
            // span.
            int labelWidth = System.Math.Max( 1, centerOfControl - _deviceNameLabel.Left - Spacing );
            _deviceNameLabel.Width = _deviceDescriptionLabel.Width = _dtmSpecificLineLabel.Width = labelWidth;

            int hostWidth = System.Math.Max( 1, _companyLogoBox.Left - centerOfControl - Spacing );

            var host = new Panel
                         {
                             Name = DtmSpecificAreaHostId,
                             Top = 0,
                             Height = Height,
                             Left = centerOfControl,
                             Width = hostWidth,
                             Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
                         };

            Controls.Add( host );

            return host;
        }

        /// <summary>
        /// Removing the host gives the labels back the full span up to the logo: 528 - 80 - 8 = 440
        /// with the designer sizes, their designer width.
        /// </summary>
        private void RemoveDtmSpecificAreaHost()
        {
            if (!Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return;
            }

            var host = Controls[DtmSpecificAreaHostId];
            Controls.Remove(host);
            // The host and the control it holds are disposed with it, so a removed DTM-specific
            // control cannot be reused.
            host.Dispose();
            
            int labelWidth = System.Math.Max( 1, _companyLogoBox.Left - _deviceNameLabel.Left - Spacing );
            _deviceNameLabel.Width = _deviceDescriptionLabel.Width = _dtmSpecificLineLabel.Width = labelWidth;
        }

        /// <summary>
        /// Null removes the host; any other control replaces the previous content and fills the
        /// host.
        /// </summary>
        private void SetDtmSpecificArea( Control control )
        {
            if(control == null)
            {
                RemoveDtmSpecificAreaHost();
                return;
            }

            var host = GetOrCreateDtmSpecificAreaHost();
            // Keeps the single-child rule that GetDtmSpecificAreaControl relies on; the cleared
            // control is not disposed here.
            host.Controls.Clear();

            control.Dock = DockStyle.Fill;
            host.Controls.Add( control );
        }
    }
}
