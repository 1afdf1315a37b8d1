/*
 * An IP address parameter control, which adds nothing to the base parameter control description.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class FdtIpAddressControlInfo : FdtParameterControlInfo
    {
    }
}
