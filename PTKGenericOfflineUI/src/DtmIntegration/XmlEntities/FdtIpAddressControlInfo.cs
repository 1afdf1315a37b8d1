namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary>
    ///     Represents an IP address control in an Layout XML file.
    /// </summary>
    public class FdtIpAddressControlInfo : FdtParameterControlInfo
    {
    }
}
