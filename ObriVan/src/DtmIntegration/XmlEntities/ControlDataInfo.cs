using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Current runtime data of one control. Value-type attributes have a matching *Specified flag
    /// that XmlSerializer sets only when the attribute is present.
    /// </summary>
    public class ControlDataInfo
    {
        /// <summary>
        /// Gets or sets Available
        /// </summary>
        [XmlAttribute(AttributeName = "available")]
        public bool Available { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AvailableSpecified
        /// </summary>
        [XmlIgnore]
        public bool AvailableSpecified { get; set; }

        /// <summary>
        /// Gets or sets ChoiceCollection
        /// </summary>
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        /// <summary>
        /// Gets or sets Enabled
        /// </summary>
        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether EnabledSpecified
        /// </summary>
        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        /// <summary>
        /// Gets or sets Height
        /// </summary>
        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HeightSpecified
        /// </summary>
        [XmlIgnore]
        public bool HeightSpecified { get; set; }

        /// <summary>
        /// Gets or sets ImagePath
        /// </summary>
        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        /// <summary>
        /// Gets or sets Label
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets Modified
        /// </summary>
        [XmlAttribute(AttributeName = "modified")]
        public bool Modified { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ModifiedSpecified
        /// </summary>
        [XmlIgnore]
        public bool ModifiedSpecified { get; set; }

        /// <summary>
        /// Gets or sets Refreshing
        /// </summary>
        [XmlAttribute(AttributeName = "refreshing")]
        public bool Refreshing { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RefreshingSpecified
        /// </summary>
        [XmlIgnore]
        public bool RefreshingSpecified { get; set; }

        /// <summary>
        /// Gets or sets ResourceId
        /// </summary>
        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        ///Gets or sets SemanticError
        /// </summary>
        [XmlAttribute(AttributeName = "semanticError")]
        public string SemanticError { get; set; }

        /// <summary>
        ///Gets or sets InconsistentFlag
        /// </summary>
        [XmlAttribute(AttributeName = "inconsistentFlag")]
        public string InconsistentFlag { get; set; }

        /// <summary>
        /// Gets or sets StringLength
        /// </summary>
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether StringLengthSpecified
        /// </summary>
        [XmlIgnore]
        public bool StringLengthSpecified { get; set; }

        /// <summary>
        /// Gets or sets Tag
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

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

        /// <summary>
        /// Gets or sets Validator
        /// </summary>
        [XmlElement]
        public ValidatorInfo Validator { get; set; }

        /// <summary>
        /// Gets or sets Value
        /// </summary>
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets Visible
        /// </summary>
        [XmlAttribute(AttributeName = "visible")]
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether VisibleSpecified
        /// </summary>
        [XmlIgnore]
        public bool VisibleSpecified { get; set; }

        /// <summary>
        /// Gets or sets Width
        /// </summary>
        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether WidthSpecified
        /// </summary>
        [XmlIgnore]
        public bool WidthSpecified { get; set; }
    }
}
