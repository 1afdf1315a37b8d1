/*
 * Binds labeled editors, static texts, images and buttons to their control view models. Each class
 * reacts in UpdateProperty: a null property name runs its one-time setup from the view model, and
 * Concerns with a property name gates which parts of the editor are refreshed. User input flows
 * the other way as a string passed to ApplyValueFromString. The list-based editors raise an
 * _updating flag while they rewrite their own check states, so those changes are not sent back.
 * Images and buttons instead report their ActionId through InvokeActionControlClicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ResourceAccess;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Label and text box; the text is applied to the view model on Enter or when the box is left.
    /// </summary>
    public class FdtTextBoxControl<TViewModel> : FdtLabeledControl<TViewModel> where TViewModel : TextControlViewModel
    {
        /// <summary>
        /// The editor passed to the base constructor, kept here to read and write its text.
        /// </summary>
        private readonly TextBox _textBox;

        public FdtTextBoxControl() : this(new TextBox())
        {
        }

        private FdtTextBoxControl(TextBox textBox) : base(textBox)
        {
            _textBox = textBox;
            // Validated fires after the box is left and validation succeeded. Leaving the box and
            // pressing Enter therefore both route through ApplyText.
            textBox.Validated += (sender, e) => this.ApplyText();
            textBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    this.ApplyText();
                }
            };
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            if (Concerns(propertyName, "Value"))
            {
                // Shows the value in the view model's own string form, the same form ApplyText
                // compares against.
                _textBox.Text = viewModel.ConvertValueToString();
            }
            if (propertyName == null)
            {
                // A StringLength of 0 or less leaves the length open up to short.MaxValue, 32767
                // characters.
                _textBox.MaxLength = viewModel.StringLength > 0 ? viewModel.StringLength : short.MaxValue;
                // A positive ControlHeight switches to a multi-line box of that pixel height and
                // resizes the whole control to fit it.
                if (viewModel.ControlHeight > 0)
                {
                    _textBox.Multiline = true;
                    _textBox.Height = viewModel.ControlHeight;
                    this.FitHeightToEditor();
                }
            }
        }

        private void ApplyText()
        {
            // Nothing is sent while the text still equals the view model's current string form,
            // for instance when an untouched box is left.
            if (this.ViewModelElement != null && _textBox.Text != this.ViewModelElement.ConvertValueToString())
            {
                this.ViewModelElement.ApplyValueFromString(_textBox.Text);
            }
        }
    }

    public class FdtTextControl : FdtTextBoxControl<TextControlViewModel>
    {
    }

    public class FdtPackedAsciiControl : FdtTextBoxControl<PackedAsciiControlViewModel>
    {
    }

    /// <summary>
    /// Label and drop-down list of the choices; the chosen tag becomes the value.
    /// </summary>
    public class FdtComboBoxControl : FdtLabeledControl<ComboBoxControlViewModel>
    {
        private readonly ComboBox _comboBox;

        public FdtComboBoxControl() : this(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList })
        {
        }

        private FdtComboBoxControl(ComboBox comboBox) : base(comboBox)
        {
            _comboBox = comboBox;
            // SelectionChangeCommitted is raised only for user choices, not when UpdateProperty
            // sets SelectedItem, so refreshing from the view model never writes back.
            comboBox.SelectionChangeCommitted += (sender, e) =>
            {
                var choice = _comboBox.SelectedItem as ChoiceViewModel;
                if (choice != null && this.ViewModelElement != null)
                {
                    this.ViewModelElement.ApplyValueFromString(choice.Tag);
                }
            };
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            if (Concerns(propertyName, "Choices"))
            {
                // The list is rebuilt from scratch whenever the choices change; the items are the
                // ChoiceViewModel objects themselves.
                _comboBox.Items.Clear();
                _comboBox.Items.AddRange(viewModel.Choices.ToArray<object>());
            }
            if (Concerns(propertyName, "Choices") || Concerns(propertyName, "Value"))
            {
                // Runs after a rebuild as well as on a value change. When no choice has the value
                // as its tag, FirstOrDefault yields null and nothing is selected.
                _comboBox.SelectedItem = viewModel.Choices.FirstOrDefault(c => c.Tag == viewModel.Value);
            }
        }
    }

    /// <summary>
    /// Label and one radio button per choice; the checked choice's tag becomes the value.
    /// </summary>
    public class FdtOptionControl : FdtLabeledControl<OptionControlViewModel>
    {
        private readonly FlowLayoutPanel _panel;
        private bool _updating;

        public FdtOptionControl() : this(new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false })
        {
        }

        private FdtOptionControl(FlowLayoutPanel panel) : base(panel)
        {
            _panel = panel;
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            // Held for the whole refresh. CheckedChanged events caused by rebuilding and
            // rechecking buttons are then not applied as user input.
            _updating = true;
            if (Concerns(propertyName, "Choices"))
            {
                _panel.Controls.Clear();
                foreach (var choice in viewModel.Choices)
                {
                    var radioButton = new RadioButton { Text = choice.Caption, Tag = choice, AutoSize = true };
                    radioButton.CheckedChanged += this.HandleCheckedChanged;
                    _panel.Controls.Add(radioButton);
                }
                // Each button gets 24 pixels with a 23 pixel minimum, so three choices give 72 and
                // none gives 23.
                _panel.Height = Math.Max(23, viewModel.Choices.Count * 24);
                this.FitHeightToEditor();
            }
            if (Concerns(propertyName, "Choices") || Concerns(propertyName, "Value"))
            {
                foreach (RadioButton radioButton in _panel.Controls)
                {
                    // The button whose choice tag equals the value is checked and all others are
                    // cleared; with no match, none is checked.
                    radioButton.Checked = ((ChoiceViewModel)radioButton.Tag).Tag == viewModel.Value;
                }
            }
            _updating = false;
        }

        private void HandleCheckedChanged(object sender, EventArgs e)
        {
            var radioButton = (RadioButton)sender;
            // Unchecking the previous button also raises CheckedChanged, so only the newly checked
            // one applies its tag.
            if (!_updating && radioButton.Checked && this.ViewModelElement != null)
            {
                this.ViewModelElement.ApplyValueFromString(((ChoiceViewModel)radioButton.Tag).Tag);
            }
        }
    }

    /// <summary>
    /// Label and one check box per bit enumerator; the checked bits form the value.
    /// </summary>
    public class FdtBitEnumeratedControl : FdtLabeledControl<BitEnumeratedControlViewModel>
    {
        private readonly FlowLayoutPanel _panel;
        private readonly ToolTip _toolTip = new ToolTip();
        private bool _updating;

        public FdtBitEnumeratedControl() : this(new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false })
        {
        }

        private FdtBitEnumeratedControl(FlowLayoutPanel panel) : base(panel)
        {
            _panel = panel;
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            _updating = true;
            if (Concerns(propertyName, "BitEnumerators"))
            {
                _panel.Controls.Clear();
                foreach (var bit in viewModel.BitEnumerators)
                {
                    // Each check box keeps its bit mask in Tag as a uint, which both the refresh
                    // and the handler cast back.
                    var checkBox = new CheckBox { Text = bit.Label, Tag = bit.Value, AutoSize = true };
                    _toolTip.SetToolTip(checkBox, bit.Tooltip);
                    checkBox.CheckedChanged += this.HandleCheckedChanged;
                    _panel.Controls.Add(checkBox);
                }
                // Same sizing as the option list: 24 pixels per bit enumerator, at least 23.
                _panel.Height = Math.Max(23, viewModel.BitEnumerators.Count * 24);
                this.FitHeightToEditor();
            }
            if (Concerns(propertyName, "BitEnumerators") || Concerns(propertyName, "Value"))
            {
                foreach (CheckBox checkBox in _panel.Controls)
                {
                    // A box is checked when any of its mask bits is set in the value. With Value
                    // 5, boxes for 1 and 4 are checked and the box for 2 is not.
                    checkBox.Checked = (viewModel.Value & (uint)checkBox.Tag) != 0;
                }
            }
            _updating = false;
        }

        private void HandleCheckedChanged(object sender, EventArgs e)
        {
            if (_updating || this.ViewModelElement == null)
            {
                return;
            }
            // The value is rebuilt from all boxes, starting at zero, so bits without a check box
            // are not kept. Checking 1 and 4 sends "5".
            uint value = 0;
            foreach (CheckBox checkBox in _panel.Controls)
            {
                value |= checkBox.Checked ? (uint)checkBox.Tag : 0;
            }
            // Invariant culture keeps the number free of culture-specific formatting.
            this.ViewModelElement.ApplyValueFromString(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Label and IP address editor; the address is applied when the editor is left.
    /// </summary>
    public class FdtIpAddressControl : FdtLabeledControl<IpAddressControlViewModel>
    {
        private readonly IpAddressControl _ipAddress;

        public FdtIpAddressControl() : this(new IpAddressControl())
        {
        }

        private FdtIpAddressControl(IpAddressControl ipAddress) : base(ipAddress)
        {
            _ipAddress = ipAddress;
            ipAddress.Leave += (sender, e) =>
            {
                // Applied only on Leave, and only when the editor text differs from the view
                // model's Value.
                if (this.ViewModelElement != null && _ipAddress.Text != this.ViewModelElement.Value)
                {
                    this.ViewModelElement.ApplyValueFromString(_ipAddress.Text);
                }
            };
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            if (Concerns(propertyName, "Value"))
            {
                _ipAddress.Text = this.ViewModelElement.Value;
            }
        }
    }

    /// <summary>
    /// Text shown over LabelLines lines (or ControlHeight pixels).
    /// </summary>
    public class FdtStaticTextControl : FdtViewModelControl<StaticTextControlViewModel>
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };

        public FdtStaticTextControl()
        {
            this.Controls.Add(_label);
            this.Height = 23;
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            // The label text is refreshed on every notification, whatever the property name.
            _label.Text = viewModel.Label;
            if (propertyName == null)
            {
                // ControlHeight wins. Otherwise the height is LabelLines lines of the font height
                // plus 6 pixels, so 2 lines at 13 pixels give 32. With neither set, it is one 23
                // pixel line.
                this.Height = viewModel.ControlHeight > 0 ? viewModel.ControlHeight
                    : viewModel.LabelLines > 0 ? viewModel.LabelLines * this.Font.Height + 6 : 23;
            }
        }
    }

    /// <summary>
    /// Bold heading text.
    /// </summary>
    public class FdtCaptionControl : FdtViewModelControl<CaptionControlViewModel>
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

        public FdtCaptionControl()
        {
            // The bold font is derived from this control's font at construction.
            _label.Font = new Font(this.Font, FontStyle.Bold);
            this.Controls.Add(_label);
            this.Height = 23;
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            _label.Text = this.ViewModelElement.Label;
            if (propertyName == null && this.ViewModelElement.ControlHeight > 0)
            {
                this.Height = this.ViewModelElement.ControlHeight;
            }
        }
    }

    /// <summary>
    /// Image from ImagePath (relative to the UiManager's folder) or from the built-in resource ResourceId;
    /// a click raises ActionControlClicked when ActionId is set.
    /// </summary>
    public class FdtImageControl : FdtViewModelControl<ImageControlViewModel>
    {
        private readonly PictureBox _pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public FdtImageControl()
        {
            this.Controls.Add(_pictureBox);
            _pictureBox.Click += (sender, e) =>
            {
                if (this.ViewModelElement != null && this.ViewModelElement.ActionId != 0)
                {
                    this.InvokeActionControlClicked(this.ViewModelElement.ActionId);
                }
            };
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            // A positive Height from the view model sets the control height during setup;
            // otherwise the default stays.
            if (propertyName == null && viewModel.Height > 0)
            {
                this.Height = viewModel.Height;
            }
            if (Concerns(propertyName, "ImagePath") || Concerns(propertyName, "ResourceId"))
            {
                _pictureBox.Image = this.LoadImage(viewModel);
            }
        }

        private Image LoadImage(ImageControlViewModel viewModel)
        {
            // ImagePath takes precedence; ResourceId is used only when no path is given.
            if (!string.IsNullOrEmpty(viewModel.ImagePath))
            {
                var uiManager = UiManager.FromControl(this);
                // Without a UiManager or its ApplicationPath, the path is used as given;
                // Path.Combine also returns an absolute ImagePath unchanged.
                var path = uiManager == null || uiManager.ApplicationPath == null ? viewModel.ImagePath : Path.Combine(uiManager.ApplicationPath, viewModel.ImagePath);
                // A missing file yields no image instead of an exception.
                return File.Exists(path) ? Image.FromFile(path) : null;
            }
            return string.IsNullOrEmpty(viewModel.ResourceId) ? null : IconResources.GetImage(viewModel.ResourceId);
        }
    }

    /// <summary>
    /// Button showing the label; a click raises ActionControlClicked with the ActionId.
    /// </summary>
    public class FdtButtonControl : FdtViewModelControl<ButtonControlViewModel>
    {
        private readonly Button _button = new Button { AutoSize = true };
        private readonly ToolTip _toolTip = new ToolTip();

        public FdtButtonControl()
        {
            this.Controls.Add(_button);
            // The control takes the button's initial height, since only the button is placed in
            // it.
            this.Height = _button.Height;
            _button.Click += (sender, e) => this.InvokeActionControlClicked(this.ViewModelElement.ActionId);
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            _button.Text = viewModel.Label;
            // The button is clickable only while the view model is both enabled and not read-only.
            _button.Enabled = viewModel.Enabled && !viewModel.ReadOnly;
            _toolTip.SetToolTip(_button, viewModel.Tooltip);
        }
    }
}
