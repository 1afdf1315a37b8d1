using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Base of the controls of an application view: tag, label, state flags and layout position.
    /// </summary>
    public class ControlViewModel : ViewModelElement
    {
        private string _label;
        private bool _enabled = true;
        private bool _readOnly;
        private bool _visible = true;

        public string Tag { get; set; }

        public string Label { get { return _label; } set { this.SetProperty(ref _label, value, "Label"); } }

        public bool Enabled { get { return _enabled; } set { this.SetProperty(ref _enabled, value, "Enabled"); } }

        public bool ReadOnly { get { return _readOnly; } set { this.SetProperty(ref _readOnly, value, "ReadOnly"); } }

        public bool Visible { get { return _visible; } set { this.SetProperty(ref _visible, value, "Visible"); } }

        public int Column { get; set; }

        public int LocationX { get; set; }

        public int LocationY { get; set; }

        /// <summary>
        /// Starts a new row below all columns before this control is placed.
        /// </summary>
        public bool NewRow { get; set; }
    }

    /// <summary>
    /// Control that shows a parameter value; tracks validity, modification and the resulting parameter state.
    /// </summary>
    public abstract class ParameterControlViewModel : ControlViewModel
    {
        private bool _valid = true;
        private string _validatorError;
        private string _unit;
        private bool _modified;
        private bool _refreshing;
        private bool _available = true;
        private string _semanticError;
        private string _tooltip;

        public IValidator Validator { get; set; }

        public bool Valid { get { return _valid; } set { this.SetProperty(ref _valid, value, "Valid"); } }

        public string ValidatorError { get { return _validatorError; } set { this.SetProperty(ref _validatorError, value, "ValidatorError"); } }

        public string Unit { get { return _unit; } set { this.SetProperty(ref _unit, value, "Unit"); } }

        public bool Modified { get { return _modified; } set { this.SetProperty(ref _modified, value, "Modified"); } }

        public bool Refreshing { get { return _refreshing; } set { this.SetProperty(ref _refreshing, value, "Refreshing"); } }

        public bool Available { get { return _available; } set { this.SetProperty(ref _available, value, "Available"); } }

        public string SemanticError { get { return _semanticError; } set { this.SetProperty(ref _semanticError, value, "SemanticError"); } }

        public string Tooltip { get { return _tooltip; } set { this.SetProperty(ref _tooltip, value, "Tooltip"); } }

        public bool EnableIconTooltip { get; set; }

        /// <summary>
        /// Invalid (not valid or semantic error), else Modified, Dynamic (refreshing), Insecure (not available) or Normal.
        /// </summary>
        public ParameterState State
        {
            get
            {
                if (!_valid || !string.IsNullOrEmpty(_semanticError))
                {
                    return ParameterState.Invalid;
                }
                if (_modified)
                {
                    return ParameterState.Modified;
                }
                if (_refreshing)
                {
                    return ParameterState.Dynamic;
                }
                return _available ? ParameterState.Normal : ParameterState.Insecure;
            }
        }

        /// <summary>
        /// Checks the text with the validator and sets Valid and ValidatorError; derived classes also take the value.
        /// </summary>
        public virtual void ApplyValueFromString(string value)
        {
            bool valid = this.Validator == null || this.Validator.IsValid(value);
            this.ValidatorError = valid ? null : this.Validator.ErrorMessage;
            this.Valid = valid;
        }

        public abstract string ConvertValueToString();

        public override string ToString()
        {
            return this.ConvertValueToString();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "Valid" || propertyName == "Modified" || propertyName == "Refreshing" || propertyName == "Available" || propertyName == "SemanticError")
            {
                base.OnPropertyChanged("State");
                this.OnChildStateChanged();
            }
        }
    }

    /// <summary>
    /// Parameter control holding a value of type T, converted to and from text with the invariant culture.
    /// </summary>
    public class TypedParameterControlViewModel<T> : ParameterControlViewModel
    {
        private T _value;

        public T Value { get { return _value; } set { this.SetProperty(ref _value, value, "Value"); } }

        /// <summary>
        /// Takes the value only when the validator accepts the text and it converts to T; else Valid is false.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            base.ApplyValueFromString(value);
            if (!this.Valid)
            {
                return;
            }

            try
            {
                this.Value = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                this.ValidatorError = e.Message;
                this.Valid = false;
            }
        }

        public override string ConvertValueToString()
        {
            return _value == null ? null : Convert.ToString(_value, CultureInfo.InvariantCulture);
        }
    }

    public class TextControlViewModel : TypedParameterControlViewModel<string>
    {
        public bool AutoSize { get; set; }

        /// <summary>
        /// Maximum number of characters; 0 for no limit.
        /// </summary>
        public int StringLength { get; set; }

        public int ControlHeight { get; set; }

        public int ControlWidth { get; set; }

        public int LabelLines { get; set; }
    }

    public class PackedAsciiControlViewModel : TextControlViewModel
    {
    }

    public class IpAddressControlViewModel : TypedParameterControlViewModel<string>
    {
    }

    /// <summary>
    /// Parameter control whose value is the tag of one of its choices.
    /// </summary>
    public abstract class ChoiceControlViewModel : TypedParameterControlViewModel<string>
    {
        private ReadOnlyCollection<ChoiceViewModel> _choices = new List<ChoiceViewModel>().AsReadOnly();

        public int LabelLines { get; set; }

        public ReadOnlyCollection<ChoiceViewModel> Choices { get { return _choices; } }

        public void SetChoices(IEnumerable<ChoiceViewModel> choices)
        {
            this.SetProperty(ref _choices, new List<ChoiceViewModel>(choices ?? new ChoiceViewModel[0]).AsReadOnly(), "Choices");
        }
    }

    public class ComboBoxControlViewModel : ChoiceControlViewModel
    {
        public int ControlWidth { get; set; }
    }

    public class OptionControlViewModel : ChoiceControlViewModel
    {
    }

    public class ChoiceViewModel
    {
        public string Caption { get; set; }

        public string Tag { get; set; }

        public override string ToString()
        {
            return this.Caption;
        }
    }

    /// <summary>
    /// Parameter control whose value is a bit mask; each bit enumerator names one bit.
    /// </summary>
    public class BitEnumeratedControlViewModel : TypedParameterControlViewModel<uint>
    {
        private ReadOnlyCollection<BitEnumeratorViewModel> _bitEnumerators = new List<BitEnumeratorViewModel>().AsReadOnly();

        public int LabelLines { get; set; }

        public ReadOnlyCollection<BitEnumeratorViewModel> BitEnumerators { get { return _bitEnumerators; } }

        public void SetBitEnumerators(IEnumerable<BitEnumeratorViewModel> bitEnumerators)
        {
            this.SetProperty(ref _bitEnumerators, new List<BitEnumeratorViewModel>(bitEnumerators ?? new BitEnumeratorViewModel[0]).AsReadOnly(), "BitEnumerators");
        }
    }

    public class BitEnumeratorViewModel
    {
        public string Label { get; set; }

        public string Tooltip { get; set; }

        /// <summary>
        /// The bit (mask) this enumerator stands for.
        /// </summary>
        public uint Value { get; set; }
    }

    public class StaticTextControlViewModel : ControlViewModel
    {
        public int ControlHeight { get; set; }

        public int ControlWidth { get; set; }

        public int LabelLines { get; set; }
    }

    public class CaptionControlViewModel : ControlViewModel
    {
        public int ControlHeight { get; set; }

        public int ControlWidth { get; set; }
    }

    /// <summary>
    /// Image from a file (ImagePath, relative to the UiManager's folder) or a built-in resource (ResourceId).
    /// </summary>
    public class ImageControlViewModel : ControlViewModel
    {
        private string _imagePath;
        private string _resourceId;

        /// <summary>
        /// Raised in ActionControlClicked when the image is clicked; 0 for none.
        /// </summary>
        public int ActionId { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public string ImagePath { get { return _imagePath; } set { this.SetProperty(ref _imagePath, value, "ImagePath"); } }

        public string ResourceId { get { return _resourceId; } set { this.SetProperty(ref _resourceId, value, "ResourceId"); } }
    }

    public class ButtonControlViewModel : ControlViewModel
    {
        private string _tooltip;

        /// <summary>
        /// Raised in ActionControlClicked when the button is clicked.
        /// </summary>
        public int ActionId { get; set; }

        public string Tooltip { get { return _tooltip; } set { this.SetProperty(ref _tooltip, value, "Tooltip"); } }
    }

    /// <summary>
    /// Checks a value entered as text.
    /// </summary>
    public interface IValidator
    {
        bool IsValid(string value);

        /// <summary>
        /// Reason of the last failed check.
        /// </summary>
        string ErrorMessage { get; }
    }

    /// <summary>
    /// Accepts whole numbers from Minimum to Maximum.
    /// </summary>
    public class ValidatorNumericRangeSigned : IValidator
    {
        private readonly long _minimum;
        private readonly long _maximum;

        public ValidatorNumericRangeSigned(long minimum, long maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        public string ErrorMessage { get; private set; }

        public bool IsValid(string value)
        {
            long number;
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                this.ErrorMessage = "Input is not a valid whole number";
                return false;
            }
            this.ErrorMessage = string.Format(CultureInfo.InvariantCulture, "Numeric value must be within {0} and {1}", _minimum, _maximum);
            return number >= _minimum && number <= _maximum;
        }
    }

    /// <summary>
    /// Accepts numbers from Minimum to Maximum.
    /// </summary>
    public class ValidatorNumericRangeDouble : IValidator
    {
        private readonly double _minimum;
        private readonly double _maximum;

        public ValidatorNumericRangeDouble(double minimum, double maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        public string ErrorMessage { get; private set; }

        public bool IsValid(string value)
        {
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                this.ErrorMessage = "Input is not a valid floating number";
                return false;
            }
            this.ErrorMessage = string.Format(CultureInfo.InvariantCulture, "Numeric value must be within {0} and {1}", _minimum, _maximum);
            return number >= _minimum && number <= _maximum;
        }
    }
}
