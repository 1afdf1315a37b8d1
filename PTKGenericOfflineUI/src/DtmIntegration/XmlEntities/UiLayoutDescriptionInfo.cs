/*
 * Root of the UILayoutDescription XML document, deserialized into an application area element and
 * a navigation area element.
 */
using System.Xml.Serialization;
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "UILayoutDescription")]
    public class UiLayoutDescriptionInfo
    {
        [XmlElement]
        public ApplicationAreaInfo ApplicationArea { get; set; }
        [XmlElement]
        public NavigationAreaInfo NavigationArea { get; set; }
    }
}
