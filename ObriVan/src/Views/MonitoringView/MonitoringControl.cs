/*
 * Renders a monitoring view model as a labeled, read-only value box. The base class handles the
 * label, and UpdateProperty refreshes the value text and its boldness as view model properties
 * change.
 */
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ObriVan.Views.MonitoringView
{
    /// <summary>
    /// Shows a monitoring control: its label and the monitored value, read-only; a modified value
    /// is shown in bold.
    /// </summary>
    public class MonitoringControl : FdtLabeledControl<MonitoringControlViewModel>
    {
        private readonly Label _value;

        /// <summary>
        /// Creates the label once, so the same instance goes to the base class and is kept in
        /// _value.
        /// </summary>
        public MonitoringControl()
            : this(new Label { BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleLeft, Height = 23 })
        {
        }

        private MonitoringControl(Label value)
            : base(value)
        {
            _value = value;
        }

        protected override void UpdateProperty(string propertyName)
        {
            // Base handling runs first, then the value box follows Value and Modified.
            base.UpdateProperty(propertyName);
            if (Concerns(propertyName, "Value"))
                _value.Text = ViewModelElement.Value;
            // Builds a new font from the control's Font with only the style changed.
            if (Concerns(propertyName, "Modified"))
                _value.Font = new Font(Font, ViewModelElement.Modified ? FontStyle.Bold : FontStyle.Regular);
        }
    }
}
