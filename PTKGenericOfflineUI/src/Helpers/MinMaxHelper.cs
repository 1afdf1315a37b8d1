/*
 * Supplies the limits of numeric CLR types, IEC type names and bit widths as DataTypeRange pairs
 * of text. The static constructor fills a lookup table once. The two type lookups read that table,
 * and the bit-width method computes its range directly without it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PTKGenericOfflineUI.Helpers
{
    /// <summary>
    /// The limits are kept as invariant-culture strings, keyed by CLR type. Unlisted types return
    /// null.
    /// </summary>
    public static class MinMaxHelper
    {
        /// <summary>
        /// Filled only in the static constructor and never changed afterwards, so every caller
        /// asking for the same type gets the same DataTypeRange instance.
        /// </summary>
        static readonly Dictionary<Type, DataTypeRange> RangeList;
        static MinMaxHelper()
        {
            RangeList = new Dictionary<Type, DataTypeRange>(10);

            // Each limit is turned into text with the invariant culture, so (sbyte)-128 becomes
            // "-128" whatever the UI culture is.
            RangeList.Add(typeof(sbyte), new DataTypeRange(((sbyte)-128).ToString(CultureInfo.InvariantCulture), ((sbyte)127).ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(Int16), new DataTypeRange(((Int16)(-32768)).ToString(CultureInfo.InvariantCulture), ((Int16)(32767)).ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(Int32), new DataTypeRange(Int32.MinValue.ToString(CultureInfo.InvariantCulture), Int32.MaxValue.ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(Int64), new DataTypeRange(Int64.MinValue.ToString(CultureInfo.InvariantCulture), Int64.MaxValue.ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(Byte), new DataTypeRange(((Byte)0).ToString(CultureInfo.InvariantCulture), ((Byte)255).ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(UInt16), new DataTypeRange(((UInt16)0).ToString(CultureInfo.InvariantCulture), ((UInt16)65535).ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(UInt32), new DataTypeRange((0).ToString(CultureInfo.InvariantCulture), UInt32.MaxValue.ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(UInt64), new DataTypeRange((0).ToString(CultureInfo.InvariantCulture), UInt64.MaxValue.ToString(CultureInfo.InvariantCulture)));
            // The float and double limits come out in exponent notation, with "." as the decimal
            // separator because of the invariant culture.
            RangeList.Add(typeof(float), new DataTypeRange(float.MinValue.ToString(CultureInfo.InvariantCulture), float.MaxValue.ToString(CultureInfo.InvariantCulture)));
            RangeList.Add(typeof(double), new DataTypeRange(Double.MinValue.ToString(CultureInfo.InvariantCulture), Double.MaxValue.ToString(CultureInfo.InvariantCulture)));
            // Strings get the range "0".."255".
            RangeList.Add(typeof(string), new DataTypeRange("0", "255") );
        }

        public static DataTypeRange GetRangeforType(Type type)
        {
            // A type that is not in the table returns null, for example typeof(decimal) or
            // typeof(bool). Dictionary.ContainsKey throws ArgumentNullException for a null type.
            if (RangeList.ContainsKey(type))
                return RangeList[type];
            return null;
        }

        public static DataTypeRange GetRangeforIECType(string iecType)
        {
            // The null check is needed because ContainsKey would throw on null. An IEC name that
            // maps to no type, or to an unlisted type, gives null.
            Type type = IECTypeMapper.GetCLRType(iecType);
            if (type != null && RangeList.ContainsKey(type))
                return RangeList[type];
            return null;
        }

        /// <summary>
        /// The range runs from 0 to 2^n-1. For example, 8 bits gives "0".."255". Zero bits returns
        /// null. Up to 64 bits are computed exactly, e.g. 32 bits gives "0".."4294967295".
        /// </summary>
        public static DataTypeRange GetRangeForBits(int numOfBits)
        {
            if (numOfBits == 0)
            {
                return null;
            }

            //2^n - 1
            ulong max = ulong.MaxValue >> (64 - numOfBits);
            return new DataTypeRange("0", max.ToString());
        }

    }
}
