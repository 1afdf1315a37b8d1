using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Wrapper whose BitEnumerator children are the bits of a bit-enumerated control.
    /// </summary>
    public class BitEnumeratorListInfo
    {
        /// <summary>
        /// Gets or sets BitEnumerators
        /// </summary>
        [XmlElement(ElementName = "BitEnumerator", Type = typeof (BitEnumeratorInfo))]
        public BitEnumeratorInfo[] BitEnumerators { get; set; }
    }
}
