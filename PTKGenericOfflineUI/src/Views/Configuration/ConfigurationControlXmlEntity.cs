using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.views.Configuration
{
    /// <summary>
    ///     Represents a configuration control which encapsulates the information of a configuration
    ///     control.
    /// </summary>
    public class ConfigurationControlXmlEntity : FdtControlInfo
    {
    }
}
