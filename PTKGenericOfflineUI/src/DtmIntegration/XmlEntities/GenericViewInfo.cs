/*
 * XML shape for a generic view: a label, a layout manager name, a vertical divider flag and an
 * ordered, mixed list of controls. Each control element name selects the concrete type that
 * XmlSerializer creates. This includes the identification and configuration view entities, so they
 * can sit among the standard controls.
 */
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using Views.ProcessData;
    using views;
    using views.Configuration;

    public class GenericViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// The element name picks the concrete type for each array item, and items keep their
        /// document order, so mixed control kinds share one array. An element name not listed here
        /// does not go into this array.
        /// </summary>
        [XmlElement(ElementName = "FdtComboBoxControl", Type = typeof(FdtComboBoxControlInfo))]
        [XmlElement(ElementName = "ProcessDataControl", Type = typeof(ProcessDataControlXmlEntity))]
        [XmlElement(ElementName = "FdtTextControl", Type = typeof(FdtTextControlInfo))]
        [XmlElement(ElementName = "FdtStaticTextControl", Type = typeof(FdtStaticTextControlInfo))]
        [XmlElement("FdtCaptionControl", typeof(FdtCaptionControlInfo))]
        [XmlElement("FdtImageControl", typeof(FdtImageControlInfo))]
        [XmlElement("FdtBitEnumeratedControl", typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement("FdtOptionControl", typeof(FdtOptionControlInfo))]
        [XmlElement("FdtPackedAsciiControl", typeof(FdtPackedAsciiControlInfo))]
        [XmlElement(ElementName = "FdtButtonControl", Type = typeof(FdtButtonControlInfo))]
        [XmlElement(ElementName = "FdtIPAddressControl", Type = typeof(FdtIpAddressControlInfo))]
        [XmlElement(ElementName = "PTKIdentificationView", Type = typeof(IdentityControlXmlEntity))]
        [XmlElement(ElementName = "PTKConfigurationView", Type = typeof(ConfigurationControlXmlEntity))]
        public FdtControlInfo[] FdtControls { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "layoutManager")]
        public string LayoutManager { get; set; }

        /// <summary>
        /// Read as an XML schema boolean, so only "true", "false", "1" or "0" are accepted; when
        /// the attribute is missing the value stays false.
        /// </summary>
        [XmlAttribute(AttributeName = "verticalDivider")]
        public bool VerticalDivider { get; set; }
    }
}
