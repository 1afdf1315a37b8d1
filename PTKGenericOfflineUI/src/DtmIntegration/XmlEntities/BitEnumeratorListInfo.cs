/*
 * XML-serializable shapes for a list of bit enumerator entries, each holding a label, a tooltip
 * and an unsigned value read from attributes.
 */
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    public class BitEnumeratorListInfo
    {
        /// <summary>
        /// Each repeated BitEnumerator child element becomes one array item, with no wrapping
        /// element.
        /// </summary>
        [XmlElement(ElementName = "BitEnumerator", Type = typeof(BitEnumeratorInfo))]
        public BitEnumeratorInfo[] BitEnumerators { get; set; }
    }

    public class BitEnumeratorInfo
    {
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// Parsed as uint, so a negative or non-numeric value attribute makes deserialization fail.
        /// </summary>
        [XmlAttribute(AttributeName = "value")]
        public uint Value { get; set; }
    }
}
