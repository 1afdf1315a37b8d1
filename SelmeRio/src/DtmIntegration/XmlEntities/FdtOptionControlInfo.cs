/*
 * Deserialized description of an option control, holding its choice collection and label line
 * override as child elements.
 */
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class FdtOptionControlInfo : FdtParameterControlInfo
    {
        [XmlElement()]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlElement()]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
