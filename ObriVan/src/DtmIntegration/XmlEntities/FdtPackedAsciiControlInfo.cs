/*
 * Packed ASCII control that deserializes exactly like a text control.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtPackedAsciiControlInfo : FdtTextControlInfo
    {
    }
}
