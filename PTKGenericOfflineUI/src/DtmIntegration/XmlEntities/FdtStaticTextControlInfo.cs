/*
 * XML-serialization shapes for a static text control. Beyond the inherited FdtControlInfo data, it
 * reads optional OverwriteSize and OverwriteLabelLines child elements; the latter carries an
 * integer labelLines attribute.
 */
using System.Xml;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class OverwriteLabelLinesInfo
    {
        [XmlAttribute(AttributeName = "labelLines")]
        public int LabelLines { get; set; }
    }

    public class FdtStaticTextControlInfo : FdtControlInfo
    {
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

    }
}
