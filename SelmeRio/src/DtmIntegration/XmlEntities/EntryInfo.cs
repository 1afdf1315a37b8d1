/*
 * Node of the navigation tree. Entry elements nest recursively through Entries, and each node
 * carries a label, a tag and the id of the application view assigned to it.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class EntryInfo
    {
        [XmlAttribute(AttributeName = "assignedApplicationViewId")]
        public string AssignedApplicationViewId { get; set; }

        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
    }
}
