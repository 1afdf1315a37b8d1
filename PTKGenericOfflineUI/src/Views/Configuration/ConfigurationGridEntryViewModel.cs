/*
 * View model for one string-valued parameter row of a configuration grid. Setting IECDataType
 * resolves a CLR type and, for numeric types, assigns a typed Validator. SetChoices parses a
 * braced choice string into Choices. ApplyValueFromString runs the edited text through Validate:
 * the typed validator, then IP address, IP list, string length or non-empty checks. On failure it
 * raises RevertRequested; on success it stores Value and, when the parent is a
 * ConfigurationControlViewModel, passes it an XML Par fragment with unit scaling removed.
 * IECDataType, BitLength, IsEnum, IsEditable and Tag decide which branch applies, so they should
 * be set before values are applied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.views.Configuration;

namespace PTKGenericOfflineUI.Views.Configuration
{
    public class ConfigurationGridEntryViewModel : TypedParameterControlViewModel<string>
    {
        #region Member Variables
        /// <summary>
        /// Null until SetChoices parses a usable choice string, and set back to null when parsing
        /// fails.
        /// </summary>
        private ReadOnlyCollection<ChoiceViewModel> choices;
        /// <summary>
        /// When true, Validate skips the typed Validator even if one has been assigned.
        /// </summary>
        private bool isEnum = false;
        private string defaultValue = String.Empty;
        private string minimumValue = String.Empty;
        private string maximumValue = String.Empty;
        private string address = String.Empty;
        private string paramDescription = String.Empty;
        private ParameterEntryType entryType;
        private string parentID = String.Empty;
        /// <summary>
        /// True only for the moment of a set; the setter clears it again at once.
        /// </summary>
        private bool revertRequested = false;
        /// <summary>
        /// Divisor applied by GetCurrentValue before a number is written to the exchange buffer;
        /// "1" leaves numbers unchanged.
        /// </summary>
        private string unitScaling = "1";
        private string confirmationMessage = String.Empty;
        private string confirmationMessageType = string.Empty;
        /// <summary>
        /// Starts as string, so an entry whose IECDataType is never set falls into the
        /// string-length branch of Validate, unless its Tag is "IP_List_ID".
        /// </summary>
        private Type dataType = typeof(string);
        #endregion

        /// <summary>
        /// Read by SetChoices, which keeps an unknown current value selectable, and by Validate,
        /// which rejects blank input in its last branch.
        /// </summary>
        public bool IsEditable { get; set; }

        /// <summary>
        /// A BitLength of 1 with no choices marks a boolean. ApplyValueFromString then skips
        /// validation, and CreateExchangeBuffer writes "1" or "0".
        /// </summary>
        public int BitLength { get; set; }

        #region Constructor

        public ConfigurationGridEntryViewModel()
            : base()
        {

        }
        /// <summary>
        /// Sets EntryType through its property, so the EntryType change goes through SetProperty.
        /// </summary>
        public ConfigurationGridEntryViewModel(ParameterEntryType gridEntryType)
            : base()
        {

            this.EntryType = gridEntryType;
        }

        #endregion

        /// <summary>
        /// Assigns the validator for the ConfigurationGrid Entry.
        /// The Validation logic is stored as ValidatorParameterEntry.
        /// The basic Data is passed over to the ValidatorParameterEntry so that it can validate the DataType of the Parameter from this Configuration Entry.
        /// </summary>
        private void AssignValidator()
            {
            // Picks the ValidatorParameterEntry whose type argument matches dataType. Any unlisted
            // type, including string, leaves Validator as it was.
            if (dataType == typeof(bool))
                {
                Validator = new ValidatorParameterEntry<bool>(this);
                }
            else if (dataType == typeof(sbyte))
                {
                Validator = new ValidatorParameterEntry<sbyte>(this);
                }
            else if (dataType == typeof(Int16))
                {
                Validator = new ValidatorParameterEntry<short>(this);
                }
            else if (dataType == typeof(Int32))
                {
                Validator = new ValidatorParameterEntry<Int32>(this);
                }
            else if (dataType == typeof(Int64))
                {
                 Validator = new ValidatorParameterEntry<Int64>(this);
                 }
            else if (dataType == typeof(byte))
                {
                Validator = new ValidatorParameterEntry<byte>(this);
                }
            else if (dataType == typeof(UInt16))
                {
                Validator = new ValidatorParameterEntry<UInt16>(this);
                }
            else if (dataType == typeof(UInt32))
                {
                Validator = new ValidatorParameterEntry<UInt32>(this);
                }
            else if (dataType == typeof(UInt64))
               {
                Validator = new ValidatorParameterEntry<UInt64>(this);
                }
            else if (dataType == typeof(float))
               {
                Validator = new ValidatorParameterEntry<float>(this);
                }
            else if (dataType == typeof(Double))
               {
                Validator = new ValidatorParameterEntry<Double>(this);
                }
            else if (dataType == typeof(decimal))
                {
                Validator = new ValidatorParameterEntry<decimal>(this);
                }
            }
        /// <summary>
        /// Also settable from outside. Validate uses it only when it is non-null and IsEnum is
        /// false.
        /// </summary>
        public IValidator Validator { get; set; }

        public ReadOnlyCollection<ChoiceViewModel> Choices
        {
            get{return this.choices;}
        }
        public string IECDataType
        {
            get
            {
                if (this.dataType != null)
                {
                    return IECTypeMapper.GetIECTypeInfo(this.dataType);
                }
                return null;
            }
            set
            {
                // The name is upper-cased before lookup, so "int" and "INT" resolve alike; a null
                // value throws here.
                this.dataType = IECTypeMapper.GetCLRType(value.ToUpperInvariant());
                // Enum and bool types get no new validator, so any Validator assigned earlier
                // stays in place.
                if ((this.dataType != typeof(IECEnumDataType)) && (this.dataType != typeof(bool)))
                    {
                    AssignValidator();
                    }
            }
        }
        public Type DataType
        {
            get { return this.dataType; }
        }
        public string DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }
        public string MinimumValue
        {
            get { return this.minimumValue; }
            set { this.minimumValue = value; }
        }
        public string ConfirmationMessage
        {
            get { return this.confirmationMessage; }
            set { this.confirmationMessage = value; }

        }
        public string ConfirmationMessageType
        {
            get { return this.confirmationMessageType; }
            set { this.confirmationMessageType = value; }

        }
        public bool RevertRequested
        {
            get
            {
                return this.revertRequested;
            }
            set
            {
                // Clearing the field right after SetProperty makes the getter read false once the
                // set returns, so the next true starts from false again.
                SetProperty<bool>(ref this.revertRequested, value,
                    ConfigurationGridEntryViewModel.PropertyNames.RevertRequested);
                this.revertRequested = false;
            }
        }
        public string MaximumValue
        {
            get { return this.maximumValue; }
            set { this.maximumValue = value; }
        }
        public string UnitScaling
        {
            get { return this.unitScaling; }
            set { this.unitScaling = value; }
        }
        /// <summary>
        /// DefaultDisplayValue, MinimumDisplayValue and MaximumDisplayValue return the stored
        /// strings unchanged, with no scaling; UnitDisplayValue forwards the inherited Unit.
        /// </summary>
        public string DefaultDisplayValue
        {
            get
            {
                return defaultValue;
            }
        }
        public string MinimumDisplayValue
        {
            get
            {
                return minimumValue;
            }
        }
        public string MaximumDisplayValue
        {
            get
            {
                return maximumValue;
            }
        }
        public string UnitDisplayValue
        {
            get
            {
                return Unit;
            }
        }
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }

        }
        public string ParameterDescription
        {
            get { return this.paramDescription; }
            set { this.paramDescription = value; }
        }
        public ParameterEntryType EntryType
        {
            get
            {
                return this.entryType;
            }
            set
            {
                SetProperty(ref entryType, value,
                ConfigurationGridEntryViewModel.PropertyNames.EntryType);
            }
        }
        /// <summary>
        /// If the parameter is an Enum, then it has a list of predefined Values.
        /// This predefined Values are stored in the choices property (Varible Name -- choices).
        /// </summary>
        public void SetChoices(string values, string newVal)
        {
               //validating the existing choices list -- if the previous uploaded data has got a value ,which is not the part of the choices list, we are adding that particular value in the choices list.
                IEnumerable<ChoiceViewModel> choiceViews = CreateChoices(values);
                
                // An edited value that matches no trimmed tag is appended, trimmed, as both
                // caption and tag. For example, values "{Low:High}{0:1}" with newVal "2" gives
                // Low/0, High/1 and 2/2.
                if (newVal != null && this.IsEditable && choiceViews != null)
                {
                    bool isExists = false;
                    foreach (ChoiceViewModel choice in choiceViews)
                    {
                        if (String.Equals(choice.Tag.Trim(), newVal.Trim()))
                        {
                            //New Value Exist in the Enum  
                            isExists = true;
                            break;
                        }
                    }
                    if (!isExists)
                    {
                        // CreateChoices returns a List, so the append works on the same sequence
                        // that is copied below.
                        List<ChoiceViewModel> list = choiceViews as List<ChoiceViewModel>;
                        if (list != null)
                        {
                            list.Add(new ChoiceViewModel { Caption = newVal.Trim(), Tag = newVal.Trim() });
                        }

                    }
                }
                if (choiceViews != null)
                {
                    List<ChoiceViewModel> newList = new List<ChoiceViewModel>(choiceViews);
                    ReadOnlyCollection<ChoiceViewModel> newChoices = new ReadOnlyCollection<ChoiceViewModel>(newList);
                    bool isValuesChanged = false;
                    // Choices is replaced only when it is empty, differs in count or differs in
                    // any caption or tag at the same position. An identical list keeps the
                    // existing collection and SetProperty is not called.
                    if (this.choices == null || this.choices.Count == 0)
                    {
                        isValuesChanged = true;
                    }
                    else if (this.choices.Count != newChoices.Count)
                    {
                        isValuesChanged = true;
                    }
                    else
                    {
                        var currChoicesCount = this.choices.Count;
                        for (int i = 0; i < currChoicesCount; i++)
                        {
                            if (this.choices[i].Caption != newChoices[i].Caption || this.choices[i].Tag != newChoices[i].Tag)
                            {
                                isValuesChanged = true;
                                break;
                            }
                        }
                    }
                    if (isValuesChanged)
                    {
                        this.SetProperty(ref this.choices, newChoices,
                        ConfigurationGridEntryViewModel.PropertyNames.Choices);
                    }
                }
                else
                {
                    // An empty or unparsable choice string clears Choices to null.
                    this.SetProperty(ref this.choices, null,
                        ConfigurationGridEntryViewModel.PropertyNames.Choices);
                }
        }
        /// <summary>
        /// If the parameter is an Enum, then it has a list of predefined Values.
        /// This predefined Values are stored in the choices property (Varible Name -- choices).
        /// </summary>
        public bool IsEnum
        {
            get { return this.isEnum; }
            set { this.isEnum = value; }
        }
        public string ParentID
        {
            get { return this.parentID; }
            set { this.parentID = value; }
        }
        /// <summary>
        /// Once the Offline Data is uploaded, user can edit the Modifiable Parameters using Offline Editor.
        /// The Changes done can be validated from the ConfigurationGridEntryViewModel.
        /// </summary>
        #region Validation Logics for the Values
        public override void ApplyValueFromString(string value)
        {
            String errorMessage = "";
            string valueToBeExchanged = value;
            bool isValid;
            //If its boolean keep the data as it is
            if (BitLength == 1 && (choices == null || (choices.Count == 0)))
            {
                isValid = true;
            }
            else
            {
                // Validate may also hand back a normalized text in valueToBeExchanged, as it does
                // for decimals.
                isValid = Validate(ref value, out errorMessage, out valueToBeExchanged);
            }
            if (!isValid)
            {
                // On failure nothing is stored: Value, ValidatorError and Valid keep their
                // previous state, and only RevertRequested is raised.
                RevertRequested = true;
                return;
            }
            // On success errorMessage is empty, so any earlier validator error is cleared.
            this.ValidatorError = errorMessage;
            this.Value = valueToBeExchanged;
            this.Valid = isValid;
            if (this.Valid && (this.Parent is ConfigurationControlViewModel))
            {
                // A null or empty buffer, which is what a failed write returns, forwards nothing
                // to the parent.
                string dataToBeExchanged = CreateExchangeBuffer();
                if (!String.IsNullOrEmpty(dataToBeExchanged))
                {
                    (this.Parent as ConfigurationControlViewModel).ApplyValueFromString(dataToBeExchanged);
                }
            }
        }
        /// Only the value part will be exchanged from UI client to the Underlying Application
        public override string ConvertValueToString()
        {
            // Returns the raw Value, unlike the exchange buffer, which divides by UnitScaling.
            return this.Value;
        }
       
        /// <summary>
        /// Only the first matching branch runs: the typed Validator for non-enums, then IPAddress
        /// type, then the "IP_List_ID" tag, then string length, then the non-empty check for
        /// editable entries. An entry that matches no branch is valid.
        /// </summary>
        private bool Validate(ref string value, out string validatorError, out string valueToBeExchanged)
        {
            bool isValid = true;
            validatorError = String.Empty;
            valueToBeExchanged = value;
            if (Validator != null && !IsEnum)
            {
                if (object.ReferenceEquals(null, value))
                {
                    validatorError = "A null value is invalid.";
                    isValid = false;
                }
                else
                {
                    // "-0" is checked as "0"; because value is passed by ref, the rewrite reaches
                    // the caller's variable too.
                    if (this.DataType.IsValueType &&
                        this.DataType != typeof(string) && string.Equals(value, "-0", StringComparison.InvariantCultureIgnoreCase))
                        {
                        value = "0";
                        }
                    isValid = Validator.IsValid(value);
                    if (!isValid)
                    {
                        validatorError = Validator.ErrorMessage;
                    }
                    else if(this.DataType == typeof(decimal))
                    {
                        // Converting decimal value to string in case of decimals to 
                        // remove trailing extra 0's since the Double value display has extra 0's at the end.
                        // Eg: Actual Value of 27.8 (Double) will be displayed as 27.80000000 in the UI
                        valueToBeExchanged = decimal.Parse(value).ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
            else if (this.DataType == typeof(IPAddress))
            {
                // Allowed values for IP Address : 
                // "127.0.0.1"   "fd0a:c6c1:4785:0:0:d379:c41f:ac40" 
                // host names such as "www.sample.example".
                //"FD0A:C6C1:4785:0:0:D379:C41F:ABB3/64"
                //"fe80::d379:b7be:b2e5:a439/64"

                isValid = IsValidIPAddress(value);

            }
            else if (this.Tag == "IP_List_ID")
            {
                // IPs separated by "::", each optionally followed by "/" and a prefix length
                // Eg: 10.4.0.15::10.4.0.16::2001:db8:0:0:a72f:dba8:667c:f11d/64::10.4.0.18/16

                if (value == "") { isValid = true; return isValid; }

                string[] bandwidthIPs = value.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string bandwidthIP in bandwidthIPs)
                {
                   string[] ipDetails = bandwidthIP.Split('/');

                    if ((ipDetails.Length == 0)
                        || (string.IsNullOrEmpty(ipDetails[0]))
                        || (!IsValidIPAddress(ipDetails[0])))
                        {
                        isValid = false;
                        break;
                        }
                    }
                }
            else if (this.DataType == typeof(string))
            {
                int minLength;
                int maxLength;
                // Length limits apply only when both MinimumValue and MaximumValue parse as
                // integers, and both bounds are inclusive. With min "1" and max "8", "abc" passes
                // while "" and "abcdefghi" fail.
                if (int.TryParse(this.MinimumValue, NumberStyles.Any, CultureInfo.InvariantCulture, out minLength)
                    && int.TryParse(this.MaximumValue, NumberStyles.Any, CultureInfo.InvariantCulture, out maxLength)
                    && (value.Length < minLength || value.Length > maxLength))
                {
                    isValid = false;
                }
            }
            else if (IsEditable && string.IsNullOrEmpty(value.Trim()))
                {
                //Enums will have some Choices & Bool will have some default input
                  isValid = false;
                }
            return isValid;
        }
        /// <summary>
        /// Accepts anything IPAddress.TryParse accepts, which covers IPv4 and IPv6 forms including
        /// a "%15" scope id; otherwise the text must match the host-name pattern.
        /// </summary>
        private static bool IsValidIPAddress(string value)
        {
            // Network Address can be FD0A:C6C1:4785:0:0:D379:C41F:AC40 Or fe80::d379:b7be:b2e5:a439%15 or Fd0a:c6c1:4785::xxxx:xxx
            //__________Valid IP Adresses
            //www.sample.example
            //10.24.78.49
            //2001:db8:0:0:a72f:dba8:667c:f11d/64  --Valid
            //fe80::d379:b7be:b2e5:a439%15   --Valid
            // FD0A:C6C1:4785:21a8:94e:4ea8:46ff:AC40 --Valid

            string hostnameIdentifierPattern = @"^[a-zA-Z][a-zA-Z0-9-]{0,63}(\.[a-zA-Z0-9-]{1,63})*$";
            IPAddress ipAddress;
            if (IPAddress.TryParse(value, out ipAddress))
            {
                return true;
            }
            // A host name begins with a letter and is made of dot-separated labels of letters,
            // digits and hyphens.
            if (Regex.IsMatch(value, hostnameIdentifierPattern))
            {
                return true;
            }
            
            return false;
        }

        #endregion
        /// <summary>
        /// Of these names, the shown code passes EntryType, Choices and RevertRequested to
        /// SetProperty.
        /// </summary>
        internal static class PropertyNames
        {
            public const string MinimumValue = "MinimumValue";
            public const string MaximumValue = "MaximumValue";
            public const string DefaultValue = "DefaultValue";
            public const string Address = "Address";
            public const string EntryType = "EntryType";
            public const string Choices = "Choices";
            public const string RevertRequested = "RevertRequested";
        }
        private static IEnumerable<ChoiceViewModel> CreateChoices(string choices)
            {
            // Expects "{labels}{tags}" with ':' separating the items. A null string throws at
            // Trim, before the empty check.
            string tempChoicesBuffer = choices.Trim();
            if (String.IsNullOrEmpty(choices))
                {
                return null;
                }
            var choicesList = new List<ChoiceViewModel>();
            if (!tempChoicesBuffer.StartsWith("{") || !tempChoicesBuffer.EndsWith("}"))
                {
                return null;
                }
            // Groups after the second are ignored. For example, "{A--B:C}{1:2}" yields the
            // captions "A:B" and "C" with the tags "1" and "2".
            string[] separatedStrings = tempChoicesBuffer.Split(new char[2] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
            // Input with fewer than two braced groups holds no labels and tags to pair.
            if (separatedStrings.Length < 2)
                {
                return null;
                }
            string visibleChoices = separatedStrings[0];
            string actualChoices = separatedStrings[1];
            string[] visibleChoicesArray = visibleChoices.Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            string[] actualChoicesArray = actualChoices.Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            // Unequal counts, such as "{A:B}{1}", give no choices at all.
            if (visibleChoicesArray.Length != actualChoicesArray.Length)
                {
                return null;
                }
            for (int i = 0; i < visibleChoicesArray.Length; i++)
                {
                string label = visibleChoicesArray[i].Replace(@"--", ":");
                ChoiceViewModel choice = new ChoiceViewModel { Caption = label, Tag = actualChoicesArray[i] };
                choicesList.Add(choice);
                }
            return choicesList;
        }
        /// <summary>
        /// Writes a Par element inside Configuration, with optional ParentID plus Id, Val and
        /// Modified. Any exception is traced and yields null, which ApplyValueFromString treats as
        /// nothing to forward.
        /// </summary>
        private string CreateExchangeBuffer()
        {
            try
            {
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter writer = XmlWriter.Create(stringWriter))
                    {
                        writer.WriteStartElement(@"Configuration");
                        writer.WriteStartElement(@"Par");
                        if (!String.IsNullOrEmpty(this.parentID))
                        {
                            writer.WriteAttributeString("ParentID", parentID);
                        }
                        writer.WriteAttributeString("Id", Tag);
                        if (BitLength == 1 && ((choices == null) || (choices.Count == 0))) //single bit parameters( boolean only) are always written as 0 or 1. So need to map true, false accordingly
                        {
                            string value = "0";
                            if (String.Equals(Value, "true", StringComparison.InvariantCultureIgnoreCase))
                            {
                                value = "1";
                            }
                            writer.WriteAttributeString("Val", value);
                        }
                        else
                        {
                            writer.WriteAttributeString("Val", GetCurrentValue(Value));
                        }

                        // The inherited Modified flag is written as "1" or "0".
                        writer.WriteAttributeString("Modified", (this.Modified ? 1 : 0).ToString());
                        writer.WriteEndElement();
                    }
                    // Read after the XmlWriter is disposed, so the output is flushed and the
                    // still-open Configuration element is closed. The text begins with the XML
                    // declaration that XmlWriter.Create writes by default.
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return null;
        }
        private string GetCurrentValue(string value)
        {
            decimal receivedValue, scalingValue;
            //removing the scaling value if the scaling value is set
            if (Decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out receivedValue) &&
                 Decimal.TryParse(UnitScaling, NumberStyles.Any, CultureInfo.InvariantCulture, out scalingValue))
            {
                // For example, value "250" with UnitScaling "10" gives "25". A non-numeric value
                // or scaling returns the text unchanged. A scaling of "0" throws, which
                // CreateExchangeBuffer catches, so nothing is forwarded.
                receivedValue = receivedValue / scalingValue;
                return receivedValue.ToString(CultureInfo.InvariantCulture);
            }
            else
                return value;
        }
    }

}
