/*
 * XML shape of one bit entry: its label, its tooltip, and a value read as an unsigned 32-bit
 * integer from the value attribute.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class BitEnumeratorInfo
    {
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "value")]
        public uint Value { get; set; }
    }
}
