using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary> Represents the XML element Choice for a parameter. </summary>
    /// <remarks>This class represents the Choice information for a parameter.</remarks>
    public class ChoiceInfo
    {
        /// <summary> Represents the Caption attribute. </summary>
        [XmlAttribute(AttributeName = "caption")]
        public string Caption { get; set; }

        /// <summary>Represents the Tag attribute. </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
    }
}
