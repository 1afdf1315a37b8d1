using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Control data of a view; each ControlData child element becomes one array item.
    /// </summary>
    [XmlRoot(ElementName = "ViewData")]
    public class ViewDataInfo
    {
        /// <summary>
        /// Gets or sets ControlData
        /// </summary>
        [XmlElement(ElementName = "ControlData", Type = typeof (ControlDataInfo))]
        public ControlDataInfo[] ControlData { get; set; }
    }

    /// <summary>
    /// The DTM's status (GetDTMInfo).
    /// </summary>
    [XmlRoot(ElementName = "DTMInfo")]
    public class DtmInfo
    {
        /// <summary>
        /// Gets or sets State, e.g. "Online"
        /// </summary>
        [XmlAttribute(AttributeName = "state")]
        public string State { get; set; }
    }
}
