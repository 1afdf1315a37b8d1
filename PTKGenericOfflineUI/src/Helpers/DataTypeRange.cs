/*
 * Holds a minimum and a maximum bound as plain strings, with no parsing or checking; either may be
 * null, and nothing keeps the minimum below the maximum.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.Helpers
{
    public class DataTypeRange
    {
        private string minimum;
        private string maximum;

        public string Minimum
        {
            get
            {
                return this.minimum;
            }

            set          
            {
                this.minimum = value;
            }
        }

        public string Maximum
        {
            get
            {
                return this.maximum;
            }

            set
            {
                this.maximum = value;
            }
        }

        /// <summary>
        /// Stores both bounds exactly as given, without validation.
        /// </summary>
        public DataTypeRange(string minimum, string maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }
    }
}
