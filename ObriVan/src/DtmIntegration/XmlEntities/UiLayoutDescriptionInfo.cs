using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// The root element must be named UILayoutDescription, or deserialization fails.
    /// </summary>
    [XmlRoot(ElementName = "UILayoutDescription")]
    public class UiLayoutDescriptionInfo
    {
        /// <summary>
        /// Gets or ApplicationArea
        /// </summary>
        [XmlElement]
        public ApplicationAreaInfo ApplicationArea { get; set; }

        /// <summary>
        /// Gets or sets NavigationArea
        /// </summary>
        [XmlElement]
        public NavigationAreaInfo NavigationArea { get; set; }
    }
}
