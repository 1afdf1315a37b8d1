/*
 * XML shape of one ControlData element, which carries runtime values for a single control. Each
 * value-type attribute is paired with an XmlIgnore'd Specified property. XmlSerializer sets that
 * property to true when the attribute was present, which is how the mappers tell a missing
 * attribute apart from false or 0. String attributes and child elements stay null when absent, and
 * the mappers use null to mean "no change".
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class ControlDataInfo
    {
        [XmlAttribute(AttributeName = "available")]
        public bool Available { get; set; }

        /// <summary>
        /// Filled by XmlSerializer's Specified naming convention, not by an attribute of its own.
        /// </summary>
        [XmlIgnore]
        public bool AvailableSpecified { get; set; }

        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        [XmlIgnore]
        public bool HeightSpecified { get; set; }

        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "modified")]
        public bool Modified { get; set; }

        [XmlIgnore]
        public bool ModifiedSpecified { get; set; }

        [XmlAttribute(AttributeName = "refreshing")]
        public bool Refreshing { get; set; }

        [XmlIgnore]
        public bool RefreshingSpecified { get; set; }

        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// For bit-enumerated controls, InconsistentFlag is mapped after this and overwrites it
        /// when both are present.
        /// </summary>
        [XmlAttribute(AttributeName = "semanticError")]
        public string SemanticError { get; set; }

        [XmlAttribute(AttributeName = "inconsistentFlag")]
        public string InconsistentFlag { get; set; }

        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        [XmlIgnore]
        public bool StringLengthSpecified { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }

        [XmlElement]
        public ValidatorInfo Validator { get; set; }

        /// <summary>
        /// Kept as text; the parameter view model converts it.
        /// </summary>
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }

        [XmlAttribute(AttributeName = "visible")]
        public bool Visible { get; set; }
        
        [XmlIgnore]
        public bool VisibleSpecified { get; set; }

        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }

        [XmlIgnore]
        public bool WidthSpecified { get; set; }
    }
}
