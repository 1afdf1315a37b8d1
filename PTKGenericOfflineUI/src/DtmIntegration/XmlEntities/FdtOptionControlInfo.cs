/*
 * XML shape for an option control: the inherited parameter control data plus a choice collection
 * and an optional label-lines override, each read from a child element named after its property.
 */
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    public class FdtOptionControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
