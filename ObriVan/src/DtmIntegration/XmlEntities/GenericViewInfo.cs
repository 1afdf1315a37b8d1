using System.Xml.Serialization;
using ObriVan.Views.MonitoringView;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// One page of controls. XmlSerializer picks each control's type from its element name and
    /// keeps the document order; elements not listed here are skipped.
    /// </summary>
    public class GenericViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// Gets or sets FdtControls
        /// </summary>
        [XmlElement(ElementName = "FdtCaptionControl", Type = typeof (FdtCaptionControlInfo))]
        [XmlElement(ElementName = "FdtStaticTextControl", Type = typeof (FdtStaticTextControlInfo))]
        [XmlElement(ElementName = "MonitoringControl", Type = typeof (MonitoringControlXmlEntity))]
        public FdtControlInfo[] FdtControls { get; set; }

        /// <summary>
        /// Gets or sets Label
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets LayoutManager, the name of a LayoutManager member (Column, Absolute)
        /// </summary>
        [XmlAttribute(AttributeName = "layoutManager")]
        public string LayoutManager { get; set; }

        /// <summary>
        /// Gets or sets VerticalDivider
        /// </summary>
        [XmlAttribute(AttributeName = "verticalDivider")]
        public bool VerticalDivider { get; set; }
    }
}
