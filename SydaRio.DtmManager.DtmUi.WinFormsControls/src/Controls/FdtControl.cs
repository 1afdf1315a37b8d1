using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Base of every control view placed in an application view.
    /// </summary>
    public class FdtControl : UserControl
    {
        /// <summary>
        /// Width of the label in front of the value; 0 for controls without one. Set by the view to align labels.
        /// </summary>
        internal virtual int LabelWidth { get { return 0; } set { } }

        internal virtual int PreferredLabelWidth { get { return 0; } }
    }

    /// <summary>
    /// Control view bound to a control view model: follows its property changes and its Visible flag.
    /// </summary>
    public abstract class FdtViewModelControl<TViewModel> : FdtControl, IDtmUiArea<TViewModel> where TViewModel : ControlViewModel
    {
        [Browsable(false)]
        public TViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(TViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            this.ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            viewModelElement.PropertyChanged += this.HandlePropertyChanged;
            this.UpdateProperty(null);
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

        /// <summary>
        /// True when the change concerns the named property; a null or empty name stands for all properties.
        /// </summary>
        protected static bool Concerns(string changedProperty, string propertyName)
        {
            return string.IsNullOrEmpty(changedProperty) || changedProperty == propertyName;
        }

        /// <summary>
        /// Updates the control from the view model property that changed (null: all).
        /// </summary>
        protected virtual void UpdateProperty(string propertyName)
        {
            if (Concerns(propertyName, "Visible"))
            {
                this.Visible = this.ViewModelElement.Visible;
            }
        }

        /// <summary>
        /// Raises the DtmUiViewModel's ActionControlClicked for this control.
        /// </summary>
        protected void InvokeActionControlClicked(int actionId)
        {
            var dtmUiViewModel = this.ViewModelElement == null ? null : this.ViewModelElement.FindAncestor<DtmUiViewModel>();
            if (dtmUiViewModel != null)
            {
                dtmUiViewModel.InvokeActionControlClicked(this.ViewModelElement, actionId);
            }
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }
    }

    /// <summary>
    /// Control view made of a label, the value editor and, for parameters, the unit. An invalid parameter
    /// shows its validator error as tooltip and a tinted editor.
    /// </summary>
    public abstract class FdtLabeledControl<TViewModel> : FdtViewModelControl<TViewModel> where TViewModel : ControlViewModel
    {
        private const int Gap = 4;
        private readonly Label _label = new Label { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label _unit = new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolTip _toolTip = new ToolTip();
        private int _labelWidth = 120;

        protected FdtLabeledControl(Control editor)
        {
            this.Editor = editor;
            this.Controls.Add(_label);
            this.Controls.Add(editor);
            this.Controls.Add(_unit);
            this.Height = Math.Max(23, editor.Height);
        }

        protected Control Editor { get; private set; }

        internal override int LabelWidth
        {
            get { return _labelWidth; }
            set
            {
                _labelWidth = value;
                this.PerformLayout();
            }
        }

        internal override int PreferredLabelWidth { get { return _label.PreferredWidth; } }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int unitWidth = _unit.Text.Length > 0 ? _unit.PreferredWidth + Gap : 0;
            _label.SetBounds(0, 0, _labelWidth, this.Height);
            this.Editor.SetBounds(_labelWidth + Gap, 0, Math.Max(1, this.Width - _labelWidth - Gap - unitWidth), this.Editor.Height);
            _unit.SetBounds(this.Width - unitWidth + Gap, 0, Math.Max(0, unitWidth - Gap), this.Height);
        }

        /// <summary>
        /// Sets the control height from the editor after the editor's content changed.
        /// </summary>
        protected void FitHeightToEditor()
        {
            this.Height = Math.Max(23, this.Editor.Height);
        }

        protected override void UpdateProperty(string propertyName)
        {
            base.UpdateProperty(propertyName);
            var viewModel = this.ViewModelElement;
            if (Concerns(propertyName, "Label"))
            {
                _label.Text = viewModel.Label;
            }
            if (Concerns(propertyName, "Enabled") || Concerns(propertyName, "ReadOnly"))
            {
                this.Editor.Enabled = viewModel.Enabled && !viewModel.ReadOnly;
            }

            var parameter = viewModel as ParameterControlViewModel;
            if (parameter == null)
            {
                return;
            }
            if (Concerns(propertyName, "Unit"))
            {
                _unit.Text = parameter.Unit ?? string.Empty;
                this.PerformLayout();
            }
            if (Concerns(propertyName, "State") || Concerns(propertyName, "Tooltip") || Concerns(propertyName, "ValidatorError"))
            {
                bool invalid = parameter.State == ParameterState.Invalid;
                _toolTip.SetToolTip(this.Editor, invalid ? parameter.ValidatorError ?? parameter.SemanticError : parameter.Tooltip);
                this.Editor.BackColor = invalid ? Color.MistyRose : SystemColors.Window;
            }
        }
    }
}
