/*
 * A tabbed view layout whose tabs are read from repeated GenericView elements, each deserialized
 * as a GenericViewInfo.
 */
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class TabbedViewInfo : ViewLayoutInfo
    {
        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        public ViewLayoutInfo[] TabbedViews { get; set; }
    }
}
