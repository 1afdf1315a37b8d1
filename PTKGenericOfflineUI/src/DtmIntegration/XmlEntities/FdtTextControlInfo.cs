/*
 * XML layout entity for a text control. It adds string length, an auto-size flag and optional
 * size, label-line and validator child elements to the inherited tooltip and unit; absent child
 * elements deserialize as null.
 */
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class FdtTextControlInfo : FdtParameterControlInfo
    {
        /// <summary>
        /// Gets or sets the string length
        /// </summary>
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        [XmlAttribute(AttributeName = "autoSize")]
        public bool AutoSize { get; set; }

        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement]
        public ValidatorInfo Validator { get; set; }
    }
}
