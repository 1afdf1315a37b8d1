using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Number of lines a control's label takes.
    /// </summary>
    public class OverwriteLabelLinesInfo
    {
        /// <summary>
        /// Gets or sets LabelLines
        /// </summary>
        [XmlAttribute(AttributeName = "labelLines")]
        public int LabelLines { get; set; }
    }
}
