/*
 * XML-bound option control, a parameter control that adds a choice collection and an optional
 * label-lines override element.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtOptionControlInfo : FdtParameterControlInfo
    {
        /// <summary>
        /// Gets or sets ChoiceCollection
        /// </summary>
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
