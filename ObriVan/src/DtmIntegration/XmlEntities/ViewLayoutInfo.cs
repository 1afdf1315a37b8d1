using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Attributes shared by all view layouts. The XML attribute is spelled "autoSizeLables".
    /// </summary>
    public class ViewLayoutInfo
    {
        /// <summary>
        /// Gets or sets whether the label widths of the view are computed from the labels
        /// </summary>
        [XmlAttribute(AttributeName = "autoSizeLables")]
        public bool AutoSizeLabelWidths { get; set; }

        /// <summary>
        /// Gets or sets ViewId
        /// </summary>
        [XmlAttribute(AttributeName = "viewId")]
        public string ViewId { get; set; }
    }
}
