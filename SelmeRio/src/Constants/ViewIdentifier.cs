namespace SelmeRio.Constants
{
    /// <summary>
    /// This class holds the mapping information of the JIG Views
    /// </summary>
    public class ViewIdentifier
    {
        /// <summary>
        /// This corresponds to the User Function view
        /// </summary>
        public const string UserFunctionView = "TAG_USERFUNCTION";

        /// <summary>
        /// This corresponds to the PTK Configuration View
        /// </summary>
        public const string PTKConfigurationView = "TAG_PTK";
        
        /// <summary>
        /// This corresponds to the Identity of HART Device
        /// </summary>
        public const string IdentityView = "TAG_Identity";

        /// <summary>
        /// This corresponds to the Process Data view
        /// </summary>
        public const string ProcessDataView = "TAG_IOCNTRL";

    }
}
