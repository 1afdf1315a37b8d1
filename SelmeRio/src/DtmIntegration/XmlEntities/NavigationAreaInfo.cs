/*
 * Root of the navigation tree: its top-level Entry elements, plus a hide attribute that is kept as
 * text rather than read as a boolean.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class NavigationAreaInfo
    {
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        [XmlAttribute(AttributeName = "hide")]
        public string Hide { get; set; }
    }
}
