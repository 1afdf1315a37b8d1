/*
 * A choice entry deserialized from XML, with its caption and tag read from attributes.
 */
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class ChoiceInfo
    {
        [XmlAttribute(AttributeName="caption")]
        public string Caption { get; set; }

        [XmlAttribute(AttributeName="tag")]
        public string Tag { get; set; }
    }
}
