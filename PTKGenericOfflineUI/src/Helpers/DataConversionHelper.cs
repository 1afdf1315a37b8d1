/*
 * Numeric helpers that turn text into scaled numbers. One parses invariant-culture text and
 * multiplies it by a factor for a fixed set of numeric types. Another parses current-culture text,
 * divides it by a factor and converts the quotient to a requested type through its TypeConverter.
 * Both report failure through an out flag instead of throwing.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;

namespace PTKGenericOfflineUI.Helpers
{
    internal static class DataConversionHelper
    {
       public static decimal GetScaledValue(string value, Type type, double scaleFactor, out bool success)
        {
            success = false;
            decimal result = new decimal(0);
            // Only the integer types, float and double are accepted; any other type, decimal
            // included, returns 0 with success false.
            if (type == typeof(Int16) || type == typeof(Int32) || type == typeof(Int64) || type == typeof(Byte) || type == typeof(sbyte) ||
                type == typeof(UInt16) || type == typeof(UInt32) || type == typeof(UInt64) || type == typeof(float)
                || type == typeof(double))
            {
                decimal val;
                success = decimal.TryParse(value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out val);

                if (success)
                {
                    // Example: value "12.5" with scaleFactor 2 gives 25. A scaleFactor that is
                    // NaN, infinite or beyond decimal range makes this cast throw.
                    result = val * (decimal)scaleFactor;
                }
            }
            return result;
        }

        public static T GetScaledValue<T>(string value, string scaleFactor)
        {
            return default(T);
        }

        public static TType Convert<TType>(string input, string scalingfactor, out bool success)
        {
            TypeConverter theConverter = TypeDescriptor.GetConverter(typeof(TType));
            // A null or empty factor means no scaling.
            if (string.IsNullOrEmpty(scalingfactor))
            {
                scalingfactor = "1";
            }

            TType retParam = default(TType);
            try
            {
                decimal decInput;
                decimal decScale;

                // The input is read in the current culture and the factor in the invariant
                // culture. Example: input "50" with factor "10" gives 5.
                if (decimal.TryParse(input, NumberStyles.Any, CultureInfo.CurrentCulture, out decInput) && decimal.TryParse(scalingfactor, NumberStyles.Any, CultureInfo.InvariantCulture, out decScale))
                {
                    // A quotient the target type cannot hold fails here. Example: "25" divided by
                    // "10" gives 2.5, which an int converter rejects. The catch then sets success
                    // to false.
                    retParam = (TType)theConverter.ConvertFromString((decInput / decScale).ToString());
                    success = true;
                }
                else
                {
                    success = false;
                }

            }
            catch (Exception)
            {
                // This also covers a factor of "0", where the division throws.
                success = false;
            }
            return retParam;
        }
    }
}
