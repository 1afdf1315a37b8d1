/*
 * XML binding for the application area: an enableIconTooltip attribute and GenericView or
 * TabbedContainer elements, each deserialized into its own ViewLayoutInfo subclass.
 */
using System;
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class ApplicationAreaInfo
    {
        [XmlAttribute(AttributeName = "enableIconTooltip")]
        public Boolean EnableIconTooltip { get; set; }

        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        [XmlElement(ElementName = "TabbedContainer", Type = typeof(TabbedViewInfo))]
        public ViewLayoutInfo[] ApplicationViews { get; set; }
    }
}
