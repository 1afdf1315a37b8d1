using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// The application views of the layout, in document order.
    /// </summary>
    public class ApplicationAreaInfo
    {
        /// <summary>
        /// Gets or sets EnableIconTooltip
        /// </summary>
        [XmlAttribute(AttributeName = "enableIconTooltip")]
        public bool EnableIconTooltip { get; set; }

        /// <summary>
        /// Gets or sets ApplicationViews
        /// </summary>
        [XmlElement(ElementName = "GenericView", Type = typeof (GenericViewInfo))]
        public ViewLayoutInfo[] ApplicationViews { get; set; }
    }
}
