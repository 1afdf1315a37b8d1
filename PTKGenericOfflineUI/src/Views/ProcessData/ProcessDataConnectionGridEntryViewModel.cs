using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Views.ProcessData;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

namespace PTKGenericOfflineUI.views.ProcessData
{
    /// <summary>
    /// The generic argument is string, and ConvertValueToString returns the base Value unchanged.
    /// </summary>
    public class ProcessDataConnectionGridEntryViewModel : TypedParameterControlViewModel<string>
    {

        #region PropertyNames

        /// <summary>
        /// Of these names, only RPI and RevertRequested are passed to SetProperty in this class.
        /// </summary>
        internal static class PropertyNames
        {
            public const string Connection = "Connection";
            public const string RPI = "RPI";
            public const string Selected = "Selected";
            public const string TransportType = "TransportType";
            public const string TransportTypeEnum = "TransportTypeEnum";
            public const string Mode = "Mode";
            public const string ModeEnum = "ModeEnum";
            public const string RevertRequested = "RevertRequested";
        }
        #endregion

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProcessDataConnectionGridEntryViewModel() : this(ParameterEntryType.Parameter)
        {

        }

        /// <summary>
        /// Acts as a one-shot signal. The setter raises the change under RevertRequested, then
        /// clears the field, so the getter reads false afterwards.
        /// </summary>
        public bool RevertRequested
        {
            set
            {
                base.SetProperty(ref this.revertRequested, value, PropertyNames.RevertRequested);
                // Clearing the field means the next assignment of true again starts from false.
                this.revertRequested = false;
            }
            get
            {
                return this.revertRequested;
            }
        }
        

        private string connection = string.Empty;
        private string transportType = string.Empty;
        private string rpi = string.Empty;
        /// <summary>
        /// Holds the RPI as it was after the last apply that passed validation; failed applies
        /// leave it unchanged.
        /// </summary>
        private string prevRPI = string.Empty;
        private string mode = string.Empty;
        private string paramDescription = string.Empty;
    
        /// <summary>
        /// These lists are public fields, so they can also be changed directly. The properties
        /// below return the same instances.
        /// </summary>
        public List<string> transportTypeEnum = new List<string>() { "Exclusive-Owner", "Input-Only", "Listen-Only" };
        public List<string> modeEnum = new List<string>() { "POINT2POINT", "MULTICAST" };
        /// <summary>
        /// Validate accepts RPI values from 4 to 500, both ends included.
        /// </summary>
        private int minRPIValue = 4;
        private int maxRPIValue = 500;
        private int rPIChangeInterval = 1;

        public int MinRPIValue { get { return this.minRPIValue; } set { minRPIValue = value; } }
        public int MaxRPIValue { get { return this.maxRPIValue; } set { maxRPIValue = value; } }

        public List<string> TransportTypeEnum { get { return this.transportTypeEnum; } }

        public List<string> ModeEnum { get { return this.modeEnum; } }

        public int RPIChangeInterval { get { return this.rPIChangeInterval; } }


        IValidator validator;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gridEntryType">The type of parameter entry.</param>
        public ProcessDataConnectionGridEntryViewModel(ParameterEntryType gridEntryType)
        {
            this.EntryType = gridEntryType;
        }

        #endregion // Construction

        #region Properties

        public IValidator Validator
        {
            get { return this.validator; }
            set { this.validator = value; }
        }

        /// <summary>
        /// Get or set the control enty type
        /// </summary>
        public ParameterEntryType EntryType
        {
            get { return this.entryType; }
            set { this.entryType = value; }
        }

        /// <summary>
        /// Get or sets the Parameter Description
        /// </summary>
        public string ParameterDescription
        {
            get { return this.paramDescription; }
            set { this.paramDescription = value; }
        }
        /// <summary>
        /// Gets or sets selected.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        /// <summary>
        /// Gets  or sets connection
        /// </summary>
        public string Connection
        {
            get { return this.connection; }
            set { this.connection = value; }

        }

        /// <summary>
        /// Gets or sets transport type.
        /// </summary>
        public String TransportType
        {
            get { return this.transportType; }
            set { this.transportType = value; }
        }

        /// <summary>
        /// Gets or sets RPI number.
        /// </summary>
        public String RPI
        {
            get { return this.rpi; }
            // RPI is the only value property here that goes through SetProperty; the other setters
            // only assign their field.
            set
            {
                base.SetProperty(ref this.rpi, value, PropertyNames.RPI);
            }
        }

        public string PrevRPI
        {
            get { return this.prevRPI; }
            set { this.prevRPI = value; }

        }

        /// <summary>
        /// Gets or sets mode.
        /// </summary>
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }


        private bool selected;
        private ParameterEntryType entryType;
        private bool revertRequested;

        #endregion



        #region ParameterControlViewModel Overrides
        /// <summary>
        /// Apply a value from UI world to model world.
        /// </summary>
        /// <param name="value">Value from UI world.</param>
        public override void ApplyValueFromString(string value)
        {
            string error;

            // Validate checks the current RPI property, not the value passed in.
            var isValueValid = Validate(value, out error);
            if (!isValueValid)
            {
                // On failure, the row only signals a revert and returns. Valid, the parent and
                // PrevRPI are left as they were.
                RevertRequested = true;
                return;
            }

            // Reached only when validation passed, so Valid is set to true.
            base.Valid = isValueValid;

            this.NotifyParentAboutValidity(isValueValid);


            // Recorded last, after the parent has been given the new buffer.
            PrevRPI = RPI;
        }



        public void NotifyParentAboutValidity(bool valid)
        {
            // A row whose parent is any other type, or that has no parent, updates no one. The
            // valid argument is not read.
            if (Parent is ProcessDataControlViewModel)
            {
                string newValue = CreateExchangeBuffer();
                // An empty or null buffer, as returned after a write error, leaves the parent
                // untouched.
                if (!string.IsNullOrEmpty(newValue))
                {
                    ProcessDataControlViewModel parentViewModel = Parent as ProcessDataControlViewModel;
                    // The parent's validity is set before its ApplyValueFromString runs, so that
                    // call sees the combined state of all rows.
                    parentViewModel.Valid = IsChildModelValid(parentViewModel);
                    parentViewModel.ApplyValueFromString(newValue);
                }
            } 
        }

        /// <summary>
        /// Returns false as soon as any entry in ChildModels or ConnectionChildModels is invalid.
        /// With both collections empty it returns true.
        /// </summary>
        bool IsChildModelValid(ProcessDataControlViewModel parentViewModel)
        {
            bool isParentModelValid = true;
            foreach (var childModels in parentViewModel.ChildModels)
            {
                if(!childModels.Valid)
                {
                    isParentModelValid = false;
                    break;
                }
            }

            foreach(var connectionChildModels in parentViewModel.ConnectionChildModels)
            {
                if (!connectionChildModels.Valid)
                {
                    isParentModelValid = false;
                    break;
                }
            }
            return isParentModelValid;
        }

        /// <summary>
        /// Display a value from model world in an UI world.
        /// </summary>
        /// <returns>Value from model world formatted for UI.</returns>
        public override string ConvertValueToString()
        {
            return base.Value;
        }
        #endregion // ParameterControlViewModel Overrides

        /// <summary>
        /// Example: RPI "4" or "500" passes. "3", "501", an empty string or text that is not an
        /// integer fails. validatorError is always left empty.
        /// </summary>
        private bool Validate(string value, out string validatorError)
        {
            bool valid = true;
            validatorError = string.Empty;

            int rpi_value;
            bool success = int.TryParse(RPI, out rpi_value);

            if (success)
            {
                if (rpi_value < minRPIValue || rpi_value > maxRPIValue)
                {
                    valid = false;
                }
            }
            else
            { 
                valid = false;
            }

            return valid;
        }

        #region Private functions

        /// <summary>
        /// Builds an IOScanning element with one Par child. Par's attributes come from Tag,
        /// Connection, transport type, selection, RPI, mode and the Modified flag.
        /// </summary>
        String CreateExchangeBuffer()
        {
            try
            {
                
                using (var stringWriter = new StringWriter())
                {
                    using (var writer = XmlWriter.Create(stringWriter))
                    {
                        writer.WriteStartElement("IOScanning");
                        writer.WriteStartElement("Par");
                        writer.WriteAttributeString("Id", this.Tag);
                        writer.WriteAttributeString("Name", this.Connection);
                        writer.WriteAttributeString("TransportType", this.transportType);
                        writer.WriteAttributeString("IsSelected", (this.Selected) ? "true" : "false");
                        writer.WriteAttributeString("RPI", this.RPI);
                        writer.WriteAttributeString("Mode", Mode);
                        // Value changed
                        writer.WriteAttributeString("Modified", (this.Modified ? 1 : 0).ToString());
                        // Only Par is closed here; disposing the writer closes the still-open
                        // IOScanning element.
                        writer.WriteEndElement();

                     }
                    // Read only after the inner using has disposed the writer, so the buffer holds
                    // the whole flushed XML.
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any write error is traced and turned into a null result, which
                // NotifyParentAboutValidity skips.
                Trace.WriteLine(ex.Message);
                return null;
            }
        }
        #endregion // Private functions
    }
}
