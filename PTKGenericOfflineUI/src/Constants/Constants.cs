/*
 * Defines the kinds of parameter entry, and the tag strings that identify the configuration, PTK
 * configuration, identity, process data and monitoring views.
 */
namespace PTKGenericOfflineUI.Constants
{
    public enum ParameterEntryType
    {
        Parameter = 0,
        ParameterGroup = 1,
        StruturedParameter = 2
    }

    public class ViewIdentifier
    {
        #region Public Constants
        public const string ConfigurationView = "TAG_PARTNER";
        public const string PTKConfigurationView = "TAG_PTK";
        public const string IdentityView = "TAG_Identity";
        public const string ProcessDataView = "TAG_IOCNTRL";
        public const string MonitoringView = "TAG_MON";
        #endregion
    }
}
