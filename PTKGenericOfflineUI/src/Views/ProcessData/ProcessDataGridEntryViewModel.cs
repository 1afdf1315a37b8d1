/*
 * Backs one row of a process-data grid, holding the row's label, selection, entry kind and data
 * type, and reporting each change to a ProcessDataControlViewModel parent.
 * ApplyUserLabelFromString validates and stores a label. NotifyParentAboutValidity then serializes
 * the row into a small XML exchange buffer, recomputes the parent's validity from all child rows
 * and, when this row is valid, hands the buffer to the parent's ApplyValueFromString. Rows whose
 * parent is of another type only update their own state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.views.ProcessData;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    public class ProcessDataGridEntryViewModel : TypedParameterControlViewModel<string>
    {
        internal static class PropertyNames
        {
            public const string Address = "Address";
            public const string EntryType = "EntryType";
            public const string Selected = "Selected";
            public const string UserDefinedLabel = "UserDefinedLabel";
            public const string DataType = "DataType";
            public const string RevertRequested = "RevertRequested";
        }

        #region Member Variables

        private bool selected;
        private string userDefinedLabel = string.Empty;
        private string paramDescription = string.Empty;
        /// <summary>
        /// Defaults to string until IECDataType is set, just as IsInput defaults to true.
        /// </summary>
        private Type dataType = typeof (string);
        private ParameterEntryType entryType;
        private bool isInput = true;
        private bool revertRequested;

        #endregion

        #region Properties

        public bool IsPTK { get; set; }
        public string ParentTag { get; set; }
        public bool IsSubParameter { get; set; }

        public bool IsInput
        {
            get { return isInput; }
            set { isInput = value; }
        }

        public IValidator Validator { get; set; }

        public string IECDataType
        {
            get { return IECTypeMapper.GetIECTypeInfo(dataType); }
            // The name is upper-cased before IECTypeMapper turns it into a CLR type, and the
            // getter maps the stored type back to its IEC name.
            set { dataType = IECTypeMapper.GetCLRType(value.ToUpperInvariant()); }
        }

        public Type DataType
        {
            get { return dataType; }
        }

        public string DataTypeName { get; set; }

        public ParameterEntryType EntryType
        {
            get { return entryType; }
            set { entryType = value; }
        }

        public string ParameterDescription
        {
            get { return paramDescription; }
            set { paramDescription = value; }
        }

        public bool RevertRequested
        {
            get { return revertRequested; }
            set
            {
                // SetProperty is handed the requested value, then the field is cleared, so the
                // getter reads false again once the setter returns.
                this.SetProperty(ref this.revertRequested, value, PropertyNames.RevertRequested);
                this.revertRequested = false;
            }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public string UserDefinedLabel
        {
            get { return userDefinedLabel; }
            set { userDefinedLabel = value; }
        }
        #endregion // Properties

        #region constructors

        public ProcessDataGridEntryViewModel()
            : this(ParameterEntryType.Parameter)
        {
        }

        /// <summary>
        /// The validator is bound to this entry and is consulted by Validate for each label
        /// applied.
        /// </summary>
        public ProcessDataGridEntryViewModel(ParameterEntryType gridEntryType)
        {
            this.EntryType = gridEntryType;
            this.Validator = new ValidatorProcessDataEntry(this);
        }
        #endregion

        #region Methods

        public void ApplyUserLabelFromString(string value, string rowName, ref List<string> invalidRows)
        {
            // Validate value
            string validatorError;
            bool valid = this.Validate(value, out validatorError);

            // Point ValidatorError to the error message (if any) from the validator.
            this.ValidatorError = validatorError;
            this.Valid = valid;

            // The value is stored as Value and UserDefinedLabel even when invalid, and only Valid
            // and ValidatorError record the failure.
            this.Value = value;

            this.UserDefinedLabel = value;

            NotifyParentAboutValidity(this.Valid);

            return;
        }


        /// <summary>
        /// Mark the entry as valid and notify the parent.
        /// </summary>
        /// <param name="value">A string value to apply.</param>
        /// <remarks>This variant is called by the binding between the TextBox control and this class.</remarks>
        public override void ApplyValueFromString(string value)
        {
            // The text is not stored here, so Value stays as it was and only validity is forced to
            // true.
            bool valid = true;
            this.Valid = valid;

            // Notify the parent if possible
            NotifyParentAboutValidity(valid);
        }

        public void NotifyParentAboutValidity(bool valid)
        {
            // Nothing is reported unless the parent is a ProcessDataControlViewModel and the
            // buffer could be built, so a null buffer from a failed write also stops here.
            if (Parent is ProcessDataControlViewModel)
            {
                string exchangeBuffer = CreateExchangeBuffer();
                if (!string.IsNullOrEmpty(exchangeBuffer))
                {
                    ProcessDataControlViewModel parentViewModel = Parent as ProcessDataControlViewModel;

                    // A valid row cannot vouch for its siblings, so the parent's state is
                    // recomputed from every child, while an invalid row makes the parent invalid
                    // directly.
                    if (valid)
                    {
                        parentViewModel.Valid = IsChildModelValid(parentViewModel);
                    }
                    else
                    {
                        parentViewModel.Valid = valid;
                    }
                    // Only a valid row's buffer is forwarded, so the parent never receives a
                    // rejected label.
                    if (valid)
                    {
                        parentViewModel.ApplyValueFromString(exchangeBuffer);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false at the first invalid row, checking grid rows before connection rows. Each
        /// item is cast by the foreach, so a child of another type throws InvalidCastException.
        /// </summary>
        private bool IsChildModelValid(ProcessDataControlViewModel parentViewModel)
        {
            foreach (ProcessDataGridEntryViewModel entryViewModel in parentViewModel.ChildModels)
            {
                if (!entryViewModel.Valid)
                {
                    return false;
                }
            }

            foreach (ProcessDataConnectionGridEntryViewModel entryViewModel in parentViewModel.ConnectionChildModels)
            {
                if (!entryViewModel.Valid)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Convert the Value property to a string for display.
        /// </summary>
        /// <returns>A string value.</returns>
        public override string ConvertValueToString()
        {
            return Value;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validate a value against the Validator that was set in the constructor.
        /// </summary>
        /// <param name="value">Value to validate.</param>
        /// <param name="validatorError">Error message from validator, if not valid.</param>
        /// <returns>Return true if the value is valid, false otherwise.</returns>
        private bool Validate(string value, out string validatorError)
        {
            bool valid = true;
            validatorError = string.Empty;
            // With no Validator every value, null included, counts as valid, and with one, null is
            // rejected before IsValid is called.
            if (Validator != null)
            {
                if (object.ReferenceEquals(null, value))
                {
                    validatorError = "A null value is invalid.";
                    valid = false;
                }
                else
                {
                    valid = Validator.IsValid(value);
                    if (!valid)
                    {
                        validatorError = Validator.ErrorMessage;
                    }
                }
            }
            return valid;
        }
        #endregion

        /// <summary>
        /// Serializes this row as one Par element inside IOScanning, or returns null if writing
        /// throws. For example, Tag "P1", selected, label "Temp" and not modified give
        /// &lt;IOScanning&gt;&lt;Par Id="P1" IsSelected="1" UserLabel="Temp" Modified="0"
        /// /&gt;&lt;/IOScanning&gt; after the XML declaration.
        /// </summary>
        private string CreateExchangeBuffer()
        {
            try
            {
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter writer = XmlWriter.Create(stringWriter))
                    {
                        writer.WriteStartElement("IOScanning");
                        writer.WriteStartElement("Par");

                        writer.WriteAttributeString("Id", Tag);
                        writer.WriteAttributeString("IsSelected", selected ? "1" : "0");
                        writer.WriteAttributeString("UserLabel", this.userDefinedLabel);
                        writer.WriteAttributeString("Modified", Modified ? "1" : "0");

                        writer.WriteEndElement();
                        // end of par
                    }
                    // Read only after the XmlWriter is disposed, which flushes it and closes the
                    // still-open IOScanning element.
                    return stringWriter.ToString();
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
            }
            return null;
        }
    }
}
