/*
 * Holds the labelLines attribute, which the mappers copy onto a control's LabelLines.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System;
    using System.Xml.Serialization;

    public class OverwriteLabelLinesInfo
    {
        [XmlAttribute(AttributeName = "labelLines")]
        public Int32 LabelLines { get; set; }
    }
}
