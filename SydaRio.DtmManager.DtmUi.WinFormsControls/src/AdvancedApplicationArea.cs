using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Dtm UI framework built-in control that combines a <see cref="ApplicationArea"/>
    /// with a <see cref="NavigationTreeControl"/>.
    /// </summary>
    public partial class AdvancedApplicationArea : UserControl
    {
        private bool _navigationAreaVisible = true;

        public AdvancedApplicationArea()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the application area control that is part of this <see cref="AdvancedApplicationArea"/>.
        /// </summary>
        /// <value>The application area that is part of this <see cref="AdvancedApplicationArea"/>.</value>
        public ApplicationArea ApplicationArea
        {
            get { return this._applicationArea; }
        }

        /// <summary>
        /// Gets the navigation area control that is part of this <see cref="AdvancedApplicationArea"/>.
        /// </summary>
        /// <value>The navigation area that is part of this <see cref="AdvancedApplicationArea"/>.</value>
        public NavigationTreeControl NavigationArea
        {
            get { return this._navigationArea; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the navigation area in this <see cref="AdvancedApplicationArea"/> is displayed.
        /// </summary>
        /// <value><c>True</c> if the navigation area is displayed; otherwise <c>False</c>.</value>
        public bool NavigationAreaVisible
        {
            get
            {
                // Reports the value last set (true at start), not Control.Visible, which stays
                // false until the parent is shown.
                return _navigationAreaVisible;
            }
            set
            {
                _navigationAreaVisible = value;
                // Splitter and pane are shown or hidden together so no splitter remains next to a
                // hidden pane.
                if (value)
                {
                    Splitter.Visible = true;
                    NavigationArea.Visible = true;
                }
                else
                {
                    Splitter.Visible = false;
                    NavigationArea.Visible = false;
                }
            }
        }

        /// <summary>
        /// Gets the splitter between the navigation area and the application area.
        /// </summary>
        /// <value>The splitter between the navigation area and the application area.</value>
        public Splitter Splitter
        {
            get
            {
                return this._splitter;
            }
        }
    }
}
