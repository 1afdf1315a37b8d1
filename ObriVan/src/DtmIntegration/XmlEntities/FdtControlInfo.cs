using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Attributes shared by all controls of a GenericView. Controls are enabled unless the layout
    /// says enabled="false".
    /// </summary>
    public class FdtControlInfo
    {
        public FdtControlInfo()
        {
            Enabled = true;
        }

        /// <summary>
        /// Gets or sets ControlId
        /// </summary>
        [XmlAttribute(AttributeName = "controlId")]
        public string ControlId { get; set; }

        /// <summary>
        /// Gets or sets GroupType
        /// </summary>
        [XmlAttribute(AttributeName = "groupType")]
        public string GroupType { get; set; }

        /// <summary>
        /// Gets or sets Label
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets Tag, which links the control to its ControlData
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets Enabled
        /// </summary>
        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets Location
        /// </summary>
        [XmlElement]
        public LocationInfo Location { get; set; }
    }
}
