using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class OverwriteSizeInfo
    {
        /// <summary>
        /// A missing attribute leaves the size at 0.
        /// </summary>
        public OverwriteSizeInfo()
        {
            ControlWidth = 0;
            ControlHeight = 0;
        }

        /// <summary>
        /// Gets or sets ControlHeight
        /// </summary>
        [XmlAttribute(AttributeName = "controlHeight")]
        public int ControlHeight { get; set; }

        /// <summary>
        /// Gets or sets ControlWidth
        /// </summary>
        [XmlAttribute(AttributeName = "controlWidth")]
        public int ControlWidth { get; set; }
    }
}
