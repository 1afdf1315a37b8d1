/*
 * A text-control layout entity with no members of its own.
 */
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class FdtPackedAsciiControlInfo : FdtTextControlInfo
    {
    }
}
