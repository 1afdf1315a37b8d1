/*
 * Common layout attributes of a control, used as the base for the specific control kinds. Mappers
 * dispatch on the derived runtime type, so each subclass stands for one control kind.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtControlInfo
    {
        public FdtControlInfo()
        {
            // XmlSerializer overwrites Enabled only when the attribute is present, so an omitted
            // enabled attribute leaves the control editable.
            this.Enabled = true;
        }

        [XmlAttribute(AttributeName = "controlId")]
        public string ControlId { get; set; }

        [XmlAttribute(AttributeName = "groupType")]
        public string GroupType { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        [XmlElement]
        public LocationInfo Location { get; set; }
    }
}
