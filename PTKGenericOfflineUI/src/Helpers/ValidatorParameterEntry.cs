/*
 * Validates text entered for a configuration grid row against that row's numeric range. IsValid
 * converts the row's minimum, its maximum and the entered text to T, using the row's unit scaling.
 * When a bound fails to convert, it falls back to the data type's default range. Whenever IsValid
 * returns false after the type check, it stores a message that ErrorMessage exposes, and it clears
 * that message on success.
 */
using System;
using System.Globalization;
using PTKGenericOfflineUI.Views.Configuration;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.Helpers
{
    public class ValidatorParameterEntry<T> : IValidator
        where T : struct, IComparable
    {
        private string errorText;
        private ConfigurationGridEntryViewModel viewModel;

        public ValidatorParameterEntry(ConfigurationGridEntryViewModel viewModel)
        {
            this.viewModel = viewModel;
            // Starts empty, so ErrorMessage is never null before the first IsValid call.
            this.errorText = string.Empty;
        }

        public string ErrorMessage
        {
            get
            {
                return this.errorText;
            }
        }

        public bool IsValid(string parameterValue)
        {
            try
            {
                //check if DataType is of ValueType, e.g. Integer
                if (this.viewModel.DataType.IsValueType && this.viewModel.DataType != typeof(string))
                {
                    bool isMinMaxConversionSuccessful;

                    var viewModelMinimum = this.viewModel.MinimumValue;
                    T configurationMinimum = DataConversionHelper.Convert<T>(viewModelMinimum, this.viewModel.UnitScaling, out isMinMaxConversionSuccessful);
                    // If the view model's minimum fails to convert, the bound comes from
                    // MinMaxHelper's range for the row's data type instead. The same success flag
                    // is reused and overwritten by that second conversion.
                    configurationMinimum = isMinMaxConversionSuccessful ? configurationMinimum : DataConversionHelper.Convert<T>(MinMaxHelper.GetRangeforType(this.viewModel.DataType).Minimum, this.viewModel.UnitScaling, out isMinMaxConversionSuccessful);

                    var viewModelMaximum = this.viewModel.MaximumValue;
                    T configurationMaximum = DataConversionHelper.Convert<T>(viewModelMaximum, this.viewModel.UnitScaling, out isMinMaxConversionSuccessful);
                    configurationMaximum = isMinMaxConversionSuccessful ? configurationMaximum : DataConversionHelper.Convert<T>(MinMaxHelper.GetRangeforType(this.viewModel.DataType).Maximum, this.viewModel.UnitScaling, out isMinMaxConversionSuccessful);

                    bool isEnteredValueConversionSuccessful;
                    T typedValue = DataConversionHelper.Convert<T>(parameterValue, this.viewModel.UnitScaling, out isEnteredValueConversionSuccessful);

                    // Re-parses the text of the converted value: as double for float and double
                    // rows, as ulong for ulong rows, and as long for all others. A failed parse
                    // gives the same message as a failed conversion.
                    if ((this.viewModel.DataType == typeof(double) || this.viewModel.DataType == typeof(float)) ? !double.TryParse(typedValue.ToString(), out _) : this.viewModel.DataType == typeof(ulong) ? !ulong.TryParse(typedValue.ToString(), out _) : !long.TryParse(typedValue.ToString(), out _))
                    {
                        this.errorText = "Not a valid number!";
                        return false;
                    }

                    if (!isEnteredValueConversionSuccessful)
                    {
                        this.errorText = "Not a valid number!";
                        return false;
                    }

                    // Both bounds are inclusive: with minimum 0 and maximum 100, the entries 0 and
                    // 100 pass and 101 fails.
                    if (typedValue.CompareTo(configurationMinimum) >= 0 && typedValue.CompareTo(configurationMaximum) <= 0)
                    {
                        this.errorText = string.Empty;
                        return true;
                    }

                    this.errorText = string.Format(CultureInfo.InvariantCulture, "The value is less than {0} or greater than {1}.", configurationMinimum, configurationMaximum);
                    return false;
                }

                // Rows whose data type is a reference type or string are always rejected, without
                // changing ErrorMessage.
                return false;
            }
            catch (FormatException)
            {
                this.errorText = "Not a valid Number.";
                return false;
            }
            catch (OverflowException)
            {
                // An overflow reports the full double range as the limits, not the row's own
                // bounds.
                this.errorText = string.Format(CultureInfo.InvariantCulture, "The value is less than {0} or greater than {1}.", double.MinValue, double.MaxValue);
                return false;
            }
        }
    }
}
