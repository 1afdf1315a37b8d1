/*
 * Collects the repeated BitEnumerator child elements into a single array during XML
 * deserialization.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System;
    using System.Xml.Serialization;

    public class BitEnumeratorListInfo
    {
        [XmlElement(ElementName = "BitEnumerator", Type = typeof(BitEnumeratorInfo))]
        public BitEnumeratorInfo[] BitEnumerators { get; set; }
    }
}
