/*
 * Translates between CLR types and IEC type names in both directions. GetIECTypeInfo checks the
 * given Type against a fixed chain of comparisons and returns the matching name, or an empty
 * string for any other type. GetCLRType upper-cases the name and switches it to a Type, returning
 * null for unknown names. The two directions are not inverses: BYTE, WORD, DWORD and BITSTRING map
 * to CLR types that GetIECTypeInfo names differently. IPADDRESS, DATETIME and DECIMAL have no
 * reverse entry at all.
 */
using System;
using System.Net;

namespace PTKGenericOfflineUI.Helpers
{
    /// <summary>
    /// Helper to map CLR types to IEC Types.
    /// </summary>
    public static class IECTypeMapper
    {
        /// <summary>
        /// Comparison is by exact Type identity, so subclasses, nullable types such as int? and
        /// enum types fall through to the empty string. A null argument also yields an empty
        /// string, because no branch matches it.
        /// </summary>
        public static string GetIECTypeInfo(Type dataType)
        {
            var infoOfDataType = string.Empty;

            if (dataType == typeof(bool))
            {
                infoOfDataType = "BOOL";
            }
            else if (dataType == typeof(sbyte))
            {
                infoOfDataType = "SINT";
            }
            else if (dataType == typeof(short))
            {
                infoOfDataType = "INT";
            }
            else if (dataType == typeof(int))
            {
                infoOfDataType = "DINT";
            }
            else if (dataType == typeof(long))
            {
                infoOfDataType = "LINT";
            }
            else if (dataType == typeof(byte))
            {
                infoOfDataType = "USINT";
            }
            else if (dataType == typeof(ushort))
            {
                infoOfDataType = "UINT";
            }
            else if (dataType == typeof(uint))
            {
                infoOfDataType = "UDINT";
            }
            else if (dataType == typeof(ulong))
            {
                infoOfDataType = "ULINT";
            }
            else if (dataType == typeof(float))
            {
                infoOfDataType = "REAL";
            }
            else if (dataType == typeof(double))
            {
                infoOfDataType = "LREAL";
            }
            else if (dataType == typeof(IECWordDataType))
            {
                infoOfDataType = "WORD";
            }
            else if (dataType == typeof(IECDwordDataType))
            {
                infoOfDataType = "DWORD";
            }
            else if (dataType == typeof(IECStructDataType))
            {
                infoOfDataType = "STRUCT";
            }
            else if (dataType == typeof(IECEnumDataType))
            {
                infoOfDataType = "ENUM";
            }
            else if (dataType == typeof(string))
            {
                infoOfDataType = "STRING";
            }

            return infoOfDataType;
        }

        /// <summary>
        /// Gets the Clr Type From an Iec Type
        /// </summary>
        /// <param name="iecType">Iec Type to map.</param>
        /// <returns>Clr Type</returns>
        public static Type GetCLRType(string iecType)
        {
            // ToUpperInvariant makes matching case-insensitive: "dint" becomes "DINT" and maps to
            // int. A null iecType throws NullReferenceException here, before the switch is
            // reached.
            var iecValue = iecType.ToUpperInvariant();

            Type type = null;

            switch (iecValue)
            {
                case "BOOL":
                    type = typeof(bool);
                    break;
                case "SINT":
                    type = typeof(sbyte);
                    break;
                case "INT":
                    type = typeof(short);
                    break;
                case "DINT":
                    type = typeof(int);
                    break;
                case "LINT":
                    type = typeof(long);
                    break;
                case "USINT":
                    type = typeof(byte);
                    break;
                case "UINT":
                    type = typeof(ushort);
                    break;
                case "UDINT":
                    type = typeof(uint);
                    break;
                case "ULINT":
                    type = typeof(ulong);
                    break;
                case "REAL":
                    type = typeof(float);
                    break;
                case "LREAL":
                    type = typeof(double);
                    break;
                // BYTE and USINT both give byte, so a byte traced back through GetIECTypeInfo
                // returns USINT, not BYTE.
                case "BYTE":
                    type = typeof(byte);
                    break;
                // WORD and DWORD give the signed short and int, the same results as INT and DINT.
                // A round trip therefore turns WORD into INT and DWORD into DINT.
                case "WORD":
                    type = typeof(short);
                    break;
                case "DWORD":
                    type = typeof(int);
                    break;
                case "STRUCT":
                    type = typeof(IECStructDataType);
                    break;
                case "ENUM":
                    type = typeof(IECEnumDataType);
                    break;
                case "STRING":
                    type = typeof(string);
                    break;
                // GetIECTypeInfo has no branch for IPAddress, DateTime or decimal, so mapping
                // these types back yields an empty string.
                case "IPADDRESS":
                    type = typeof(IPAddress);
                    break;
                case "DATETIME":
                    type = typeof(DateTime);
                    break;
                // BITSTRING shares uint with UDINT, so it comes back as UDINT on the reverse
                // lookup.
                case "BITSTRING":
                    type = typeof(uint);
                    break;
                case "DECIMAL":
                    type = typeof(decimal);
                    break;
                // Unrecognised names return null, so callers need to check the result before using
                // it as a type.
                default:
                    type = null;
                    break;
            }

            return type;
        }
    }
}
