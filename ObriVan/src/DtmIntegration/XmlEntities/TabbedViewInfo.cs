/*
 * Tab container view in which each GenericView child element is deserialized as GenericViewInfo
 * into TabbedViews, in document order.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class TabbedViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// Gets or sets TabbedViews
        /// </summary>
        [XmlElement(ElementName = "GenericView", Type = typeof (GenericViewInfo))]
        public ViewLayoutInfo[] TabbedViews { get; set; }
    }

}
