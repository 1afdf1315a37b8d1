/*
 * Layout of an image control: the image's path or resource id, its size in pixels, and an action
 * id. Integer attributes that are absent stay 0.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtImageControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "actionId")]
        public int ActionId { get; set; }

        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }
    }
}
