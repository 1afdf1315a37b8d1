using System.Xml;
using System.Xml.Serialization;


namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary> Represents an image control in an layout XML. </summary>
    public class FdtImageControlInfo : FdtControlInfo
    {
        /// <summary> Gets or sets the action identifier. </summary>
        /// <value> The action identifier. </value>
        [XmlAttribute(AttributeName = "actionId")]
        public int ActionId { get; set; }

        /// <summary> Gets or sets the height. </summary>
        /// <value> The height. </value>
        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        /// <summary> Gets or sets the path of the image. </summary>
        /// <value> The image path. </value>
        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        /// <summary>
        ///     Gets or sets the ID of the resource which should be loaded instead of the image set
        ///     by the imagePath.
        /// </summary>
        /// <value> The identifier of the resource. </value>
        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary> Gets or sets the width. </summary>
        /// <value> The width. </value>
        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }
    }
}
