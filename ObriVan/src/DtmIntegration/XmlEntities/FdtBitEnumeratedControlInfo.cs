using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Bit enumerated control: each listed bit has its own label, and validator and label lines are
    /// optional.
    /// </summary>
    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        /// <summary>
        /// Gets or sets BitEnumeratorList
        /// </summary>
        [XmlElement]
        public BitEnumeratorListInfo BitEnumeratorList { get; set; }

        /// <summary>
        /// Gets or sets ValidatorInfo
        /// </summary>
        [XmlElement]
        public ValidatorInfo Validator { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
