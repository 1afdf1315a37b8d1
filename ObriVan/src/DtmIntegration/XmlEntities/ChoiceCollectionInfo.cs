using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Each Choice element becomes one array item.
    /// </summary>
    public class ChoiceCollectionInfo
    {
        /// <summary>
        /// Gets or sets Choices
        /// </summary>
        [XmlElement(ElementName = "Choice", Type = typeof (ChoiceInfo))]
        public ChoiceInfo[] Choices { get; set; }
    }

    /// <summary>
    /// One choice: the caption shown and the tag that becomes the value.
    /// </summary>
    public class ChoiceInfo
    {
        /// <summary>
        /// Gets or sets Caption
        /// </summary>
        [XmlAttribute(AttributeName = "caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets Tag
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
    }
}
