/*
 * Separate type with the same attributes as a text control, so mappers keyed on the runtime type
 * can treat it on its own.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class FdtPackedAsciiControlInfo : FdtTextControlInfo
    {
    }
}
