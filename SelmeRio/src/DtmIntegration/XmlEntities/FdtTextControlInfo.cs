/*
 * Layout of a text parameter control. It adds a string length, an auto-size flag, optional size
 * and label-line overrides, and an optional validator that CreateValidator turns into a range
 * check.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtTextControlInfo : FdtParameterControlInfo
    {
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
