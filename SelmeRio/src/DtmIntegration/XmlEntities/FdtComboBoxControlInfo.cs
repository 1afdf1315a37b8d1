/*
 * Deserialized description of a combo box parameter control. It holds a choice collection plus
 * label line and size overrides as child elements, each null when absent.
 */
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {
        [XmlElement()]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlElement()]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement()]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
