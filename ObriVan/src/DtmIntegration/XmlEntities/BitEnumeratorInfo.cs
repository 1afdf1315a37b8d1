using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// One bit option. Value is unsigned, so a negative value in the XML fails deserialization.
    /// </summary>
    public class BitEnumeratorInfo
    {
        /// <summary>
        /// Gets or sets Label
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets Tooltip
        /// </summary>
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets Value
        /// </summary>
        [XmlAttribute(AttributeName = "value")]
        public uint Value { get; set; }
    }
}
