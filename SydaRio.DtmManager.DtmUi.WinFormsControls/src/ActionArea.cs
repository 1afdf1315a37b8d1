/*
 * Lays out the buttons that an attached ActionAreaViewModel describes and turns their clicks and
 * F1 presses into calls on that view model. Any change to ShowHelpButton, StandardButtons or
 * CustomButtons, or a null or empty property name, triggers a full rebuild. The rebuild disposes
 * all child controls, places the help button in the bottom right corner, standard buttons to its
 * left and custom buttons from the left edge, then re-subscribes the click handlers. Help and
 * standard buttons record how far from the right edge they reach, and custom buttons that would
 * run into that space are hidden, both at layout and on every resize.
 */
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Icons = SydaRio.DtmManager.DtmUi.Resources.Icons.ActionAreaIcons;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Control that displays the action area according to the configuration of its view model.
    /// </summary>
    public partial class ActionArea : UserControl, IDtmUiArea<ActionAreaViewModel>
    {
        /// <summary>
        /// Width in pixels, measured from the right edge, that the help and standard buttons take,
        /// plus a 30 pixel gap. Custom buttons whose right edge passes Width minus this value are
        /// hidden. It is measured from the right because those buttons are anchored right, so it
        /// stays valid when the control is resized.
        /// </summary>
        private int _customAreaMarker;

        public ActionArea()
        {
            // Must run before attaching, because attaching lays out buttons at once.
            InitializeComponent();

            // A default view model is attached so ViewModelElement is never null when layout or
            // click handlers run.
            AttachViewModelElement(new ActionAreaViewModel());

            this.HelpRequested += HandleHelpRequested;
        }

        /// <summary>
        /// The help provider of the attached view model's Parent when that is a DtmUiViewModel;
        /// null otherwise.
        /// </summary>
        public OnlineHelpProvider HelpProvider { get; private set; }

        /// <summary>
        /// Gets the view model that is attached to this area 
        /// </summary>
        /// <value>The view model of type <see cref="ActionAreaViewModel"/> that is attached to this area.</value>
        public ActionAreaViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// The total of the help button (0 or 1), the standard buttons and the custom buttons. The
        /// help button uses this total as its tab index, so it always tabs last.
        /// </summary>
        private int NumberOfButtons
        {
            get
            {
                int numberOfButtons = 0;
                if (this.ViewModelElement.ShowHelpButton)
                {
                    numberOfButtons++;
                }
                if (this.ViewModelElement.StandardButtons != null)
                {
                    numberOfButtons += this.ViewModelElement.StandardButtons.Count;
                }
                if (this.ViewModelElement.CustomButtons != null)
                {
                    numberOfButtons += this.ViewModelElement.CustomButtons.Count;
                }
                return numberOfButtons;
            }
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                // The buttons already built stay in Controls; only the next rebuild removes them.
                this.ViewModelElement.PropertyChanged -= HandlePropertyChanged;
                this.ViewModelElement = null;
            }
        }

        public void AttachViewModelElement( ActionAreaViewModel viewModelElement)
        {
            if(viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            // Unsubscribes from any previous view model, so a single view model drives layout.
            this.ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;
            // A null property name takes UpdateProperty's rebuild path. The buttons are built
            // before subscribing, so the first layout does not depend on an event.
            this.UpdateProperty( null );
            viewModelElement.PropertyChanged += HandlePropertyChanged;
            var dtmUiViewModel = viewModelElement.Parent as DtmUiViewModel;
            // HelpProvider is captured only here, from the Parent at attach time.
            this.HelpProvider = dtmUiViewModel != null ? dtmUiViewModel.HelpProvider : null;
        }

        protected override void OnResize( System.EventArgs e )
        {
            base.OnResize( e );

            // Only custom buttons are rechecked, since they are anchored left and do not move with
            // the right-hand group.
            foreach (var ctrl in Controls)
            {
                var button = ctrl as ActionAreaButton;
                if (button != null && button.IsCustomButton)
                {
                    button.Visible = button.Right <= Width - _customAreaMarker;
                }
            }
        }

        private void ConfigureCustomButtons( int bottom )
        {
            if (this.ViewModelElement.CustomButtons != null)
            {
                // Custom buttons run left to right from x = 10, each 100 wide with a 10 pixel gap,
                // so their Left values are 10, 120, 230 and so on.
                int left = 10;
                for (int i = 0; i < this.ViewModelElement.CustomButtons.Count; i++)
                {
                    var customButton = this.ViewModelElement.CustomButtons[i];

                    ActionAreaButton uiButton = new ActionAreaButton { Size = new System.Drawing.Size( 100, 28 ) };
                    uiButton.Top = bottom - uiButton.Height;
                    uiButton.Left = left;
                    uiButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                    // Example: with Width 500 and _customAreaMarker 178, only buttons whose Right
                    // is at most 322 are shown. That keeps the buttons at 10 to 110 and 120 to 220
                    // and hides the one at 230 to 330.
                    uiButton.Visible = uiButton.Right <= Width - _customAreaMarker;
                    uiButton.IsCustomButton = true;
                    // Custom buttons take tab indices 1 to their count, ahead of the standard
                    // buttons and help.
                    uiButton.TabIndex = i + 1;

                    uiButton.AttachViewModelElement( customButton );
                    Controls.Add( uiButton );

                    left = uiButton.Right + 10;
                }
            }
        }

        private int ConfigureHelpButton( int bottom, int right )
        {
            // Returns the x coordinate where the next button to the left may end: unchanged if
            // there is no help button, otherwise 10 pixels left of the help button.
            if (this.ViewModelElement.ShowHelpButton)
            {
                PictureBox helpButton = new PictureBox { Size = new System.Drawing.Size( 28, 28 ) };
                helpButton.Top = bottom - helpButton.Height;
                helpButton.Left = right - helpButton.Width;
                helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                helpButton.Image = Icons.Help;
                helpButton.SizeMode = PictureBoxSizeMode.CenterImage;
                helpButton.Cursor = Cursors.Hand;
                helpButton.TabStop = false;
                helpButton.TabIndex = this.NumberOfButtons;

                Controls.Add( helpButton );

                right = helpButton.Left - 10;
                // Example: with Width 500, right is 490, the help button's Left is 462, and the
                // marker becomes 500 − 462 + 30 = 68.
                _customAreaMarker = this.Width - helpButton.Left + 30;
            }

            return right;
        }

        private void ConfigureStandardButtons( int bottom, int right )
        {
            if (this.ViewModelElement.StandardButtons != null)
            {
                // Tab indices of standard buttons start after the custom buttons (1 up to their
                // count); help, if shown, takes the last index.
                int firstTabIndex = NumberOfButtons - this.ViewModelElement.StandardButtons.Count - (this.ViewModelElement.ShowHelpButton ? 1 : 0) + 1;
                // Runs from the last standard button to the first, so the list's last entry sits
                // rightmost and the first entry ends up leftmost.
                for (int i = this.ViewModelElement.StandardButtons.Count - 1; i >= 0; i--)
                {
                    var standardButton = this.ViewModelElement.StandardButtons[i];

                    ActionAreaButton uiButton = new ActionAreaButton { Size = new System.Drawing.Size( 100, 28 ) };
                    uiButton.Top = bottom - uiButton.Height;
                    uiButton.Left = right - uiButton.Width;
                    uiButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    uiButton.IsCustomButton = false;
                    uiButton.TabIndex = i + firstTabIndex;

                    uiButton.AttachViewModelElement( standardButton );
                    Controls.Add( uiButton );
                    right = uiButton.Left - 10;
                    // Recomputed for each button, so after the loop the marker reflects the
                    // leftmost standard button. Continuing the example, the next button's Left of
                    // 352 gives a marker of 178.
                    _customAreaMarker = this.Width - uiButton.Left + 30;
                }
            }
        }

        /// <summary>
        /// Every PictureBox child is treated as the help button and every ActionAreaButton as an
        /// action button.
        /// </summary>
        private void ConnectEventHandlers(bool connect)
        {
            foreach (var ctrl in Controls)
            {
                var button = ctrl as ActionAreaButton;
                if (button != null)
                {
                    if (connect)
                    {
                        button.Click += HandleButtonClick;
                    }
                    else
                    {
                        button.Click -= HandleButtonClick;
                    }
                }

                var helpButton = ctrl as PictureBox;
                if (helpButton != null)
                {
                    if (connect)
                    {
                        helpButton.Click += HandleHelpButtonClick;
                    }
                    else
                    {
                        helpButton.Click -= HandleHelpButtonClick;
                    }
                }
            }
        }

        private void HandleButtonClick(object sender, System.EventArgs e)
        {
            var button = sender as ActionAreaButton;
            if (button != null)
            {
                // A button's view model is matched against both the standard and the custom type;
                // a standard button forwards its ButtonId and a custom button forwards its State.
                var standardButton = button.ViewModelElement as ActionAreaStandardButtonViewModel;
                if (standardButton != null)
                {
                    this.ViewModelElement.InvokeStandardButtonActivated( standardButton.ButtonId );
                }

                var customButton = button.ViewModelElement as ActionAreaCustomButtonViewModel;
                if (customButton != null)
                {
                    this.ViewModelElement.InvokeCustomButtonActivated( customButton.State );
                }
            }
        }

        private void HandleHelpButtonClick(object sender, System.EventArgs e)
        {
            this.ViewModelElement.InvokeHelpActivated();
        }

        private void HandleHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 help goes to HelpProvider, which is null unless the view model's parent is a
            // DtmUiViewModel; then F1 does nothing.
            if (HelpProvider != null)
            {
                HelpProvider.RequestHelp();
            }
            // Marked handled even when there is no provider, so the request goes no further.
            hlpevent.Handled = true;
        }

        private void HandlePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateProperty( e.PropertyName );
        }

        /// <summary>
        /// Full rebuild: handlers are detached before Controls.Clear so the removed buttons keep no
        /// reference to this area; the removed buttons are disposed, which releases their view models.
        /// </summary>
        private void LayoutButtons()
        {
            ConnectEventHandlers(false);

            var oldControls = new Control[Controls.Count];
            Controls.CopyTo(oldControls, 0);
            Controls.Clear();
            foreach (var oldControl in oldControls)
            {
                oldControl.Dispose();
            }

            // Reset first, so that with no help or standard buttons custom buttons can use the
            // full width.
            _customAreaMarker = 0;
            int right = this.Width - 10;
            int bottom = this.Height - 10;

            // The order matters: help sets the right edge that standard buttons start from, and
            // both set the marker before custom buttons check their visibility against it.
            right = ConfigureHelpButton( bottom, right );
            ConfigureStandardButtons( bottom, right );
            ConfigureCustomButtons( bottom );

            ConnectEventHandlers(true);
        }

        private void UpdateProperty(string propertyName)
        {
            // A null or empty name means every property may have changed; any other property name
            // leaves the layout as it is.
            if (string.IsNullOrEmpty( propertyName ) ||
                (propertyName == "ShowHelpButton") ||
                (propertyName == "CustomButtons") || (propertyName == "StandardButtons"))
            {
                LayoutButtons();
            }
        }
    }
}
