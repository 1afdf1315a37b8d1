/*
 * XML shape for a tree of entries: each Entry element carries label, tag and
 * assigned-application-view-id attributes and may nest further Entry elements of the same type to
 * any depth.
 */
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    public class EntryInfo
    {
        [XmlAttribute(AttributeName = "assignedApplicationViewId")]
        public string AssignedApplicationViewId { get; set; }

        /// <summary>
        /// Recursive: direct Entry child elements deserialize into more EntryInfo items, in
        /// document order.
        /// </summary>
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
    }
}
