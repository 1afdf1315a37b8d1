/*
 * Describes one generic view read from layout XML: its label, its layout manager, its vertical
 * divider flag and the list of controls it holds.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System;
    using System.Xml.Serialization;

    public class GenericViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// Each child element name selects the concrete type that XmlSerializer creates. All of
        /// them land in this one array in document order, so the mappers receive the controls in
        /// the same sequence as the XML.
        /// </summary>
        [XmlElement(ElementName = "FdtIPAddressControl", Type = typeof(FdtIpAddressControlInfo))]
        [XmlElement(ElementName = "UserFunctionView", Type = typeof(UserFunctionControlXmlEntity))]
        [XmlElement(ElementName = "FdtCaptionControl", Type = typeof(FdtCaptionControlInfo))]
        [XmlElement(ElementName = "FdtTextControl", Type = typeof(FdtTextControlInfo))]
        [XmlElement(ElementName = "FdtComboBoxControl", Type = typeof(FdtComboBoxControlInfo))]
        [XmlElement(ElementName = "FdtStaticTextControl", Type = typeof(FdtStaticTextControlInfo))]
        [XmlElement(ElementName = "FdtBitEnumeratedControl", Type = typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement(ElementName = "FdtImageControl", Type = typeof(FdtImageControlInfo))]
        [XmlElement(ElementName = "FdtOptionControl", Type = typeof(FdtOptionControlInfo))]
        [XmlElement(ElementName = "FdtPackedAsciiControl", Type = typeof(FdtPackedAsciiControlInfo))]
        [XmlElement(ElementName = "FdtButtonControl", Type = typeof(FdtButtonControlInfo))]
        public FdtControlInfo[] FdtControls { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "layoutManager")]
        public string LayoutManager { get; set; }

        /// <summary>
        /// XmlSerializer accepts only "true", "false", "1" or "0" here; when the attribute is
        /// absent the flag stays false.
        /// </summary>
        [XmlAttribute(AttributeName = "verticalDivider")]
        public Boolean VerticalDivider { get; set; }
    }
}
