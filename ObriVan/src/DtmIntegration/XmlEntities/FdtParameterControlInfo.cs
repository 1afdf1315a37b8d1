using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Adds the tooltip and unit attributes shared by all parameter controls.
    /// </summary>
    public class FdtParameterControlInfo : FdtControlInfo
    {
        /// <summary>
        /// Gets or sets Tooltip
        /// </summary>
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets Unit
        /// </summary>
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
    }
}
