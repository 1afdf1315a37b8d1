/*
 * Holds one parameter's descriptive data as plain string properties implementing IParameter,
 * keeping values such as limits, the modified flag and editability as unparsed text. Initialize
 * either sets the properties from fourteen separate strings or copies them from another
 * IParameter. Neither overload validates or converts anything.
 */
using CustomScreenInterface;

namespace SelmeRio.views
{
    public class Parameter : IParameter
    {
        public string ParameterAccess
        {
            get;
            set;
        }

        public string ParameterAllowedValues
        {
            get;
            set;
        }

        public string ParameterChoices
        {
            get;
            set;
        }

        public string ParameterCurrentValue
        {
            get;
            set;
        }

        public string ParameterDefaultDataType
        {
            get;
            set;
        }

        public string ParameterDefaultValue
        {
            get;
            set;
        }

        public string ParameterDescription
        {
            get;
            set;
        }

        public string ParameterHighLimit
        {
            get;
            set;
        }

        public string ParameterID
        {
            get;
            set;
        }

        public string ParameterIsModified
        {
            get;
            set;
        }

        public string ParameterLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Neither Initialize overload sets this property, so it changes only through direct
        /// assignment and keeps its earlier value across either overload.
        /// </summary>
        public string IsEditable
        {
            get;
            set;
        }

        public string ParameterLowLimit
        {
            get;
            set;
        }

        public string ParameterUnitScaling
        {
            get;
            set;
        }

        public string ParentParameterID
        {
            get;
            set;
        }

        /// <summary>
        /// Argument order differs from property declaration order: dataType and access follow
        /// unitScaling, and choices comes last, so positional callers must follow this signature
        /// and not the property list.
        /// </summary>
        public void Initialize(string id, string parentID, string label, string description, string curVal, string defaultVal, string allowedVals, string lowLimit, string highLimit, string unitScaling, string dataType, string access, string isModified, string choices)
        {
            ParameterID = id;
            ParentParameterID = parentID;
            ParameterLabel = label;
            ParameterDescription = description;
            ParameterCurrentValue = curVal;
            ParameterDefaultValue = defaultVal;
            ParameterAllowedValues = allowedVals;
            ParameterLowLimit = lowLimit;
            ParameterHighLimit = highLimit;
            ParameterUnitScaling = unitScaling;
            ParameterChoices = choices;
            ParameterDefaultDataType = dataType;
            ParameterAccess = access;
            ParameterIsModified = isModified;
        }

        public void Initialize(IParameter parameter)
        {
            // A null source leaves every property unchanged instead of throwing.
            if (parameter == null)
            {
                return;
            }

            // Arguments follow the signature's order, with ParameterChoices passed last to match
            // choices; IsEditable is not copied.
            Initialize(parameter.ParameterID, parameter.ParentParameterID, parameter.ParameterLabel, parameter.ParameterDescription,
                parameter.ParameterCurrentValue, parameter.ParameterDefaultValue, parameter.ParameterAllowedValues,
                parameter.ParameterLowLimit, parameter.ParameterHighLimit, parameter.ParameterUnitScaling,
                parameter.ParameterDefaultDataType, parameter.ParameterAccess, parameter.ParameterIsModified, parameter.ParameterChoices);
        }
    }
}
