using System;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Holds one control's runtime data from the control-data XML. Each bool or int attribute with
    /// a matching ...Specified property is applied only when that flag is true, because an absent
    /// attribute would otherwise read as false or 0.
    /// </summary>
    public class ControlDataInfo
    {
        /// <summary>
        /// The serializer sets AvailableSpecified only when the attribute was present in the XML.
        /// </summary>
        [XmlAttribute(AttributeName = "available")]
        public bool Available { get; set; }

        [XmlIgnore]
        public bool AvailableSpecified { get; set; }

        /// <summary> Gets or sets the choice collection. </summary>
        /// <value> The choice collection. </value>
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        /// <summary> Gets or sets a value indicating whether the control should be enabled. </summary>
        /// <value> true if the control should be enabled; otherwise false. </value>
        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        /// <summary> Gets or sets a value indicating whether this Enabled is specified. </summary>
        /// <value> true if this Enabled is specified; otherwise false. </value>
        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        /// <summary> Gets or sets the height of the control. </summary>
        /// <value> The height of the control. </value>
        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        /// <summary> Gets or sets a value indicating whether this Height is specified. </summary>
        /// <value> true if this Height is specified; otherwise false. </value>
        [XmlIgnore]
        public bool HeightSpecified { get; set; }

        /// <summary> Gets or sets the path of the image. </summary>
        /// <value> The path of the image. </value>
        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        /// <summary> Gets or sets the label. </summary>
        /// <value> The label. </value>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary> Gets or sets a value indicating whether this element was modified. </summary>
        /// <value> true if modified; otherwise false. </value>
        [XmlAttribute(AttributeName = "modified")]
        public bool Modified { get; set; }

        /// <summary> Gets or sets a value indicating whether this Modified is specified. </summary>
        /// <value> true if this Modified is specified; otherwise false. </value>
        [XmlIgnore]
        public bool ModifiedSpecified { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the device is in refreshing state.
        /// </summary>
        /// <value> true if refreshing; otherwise false. </value>
        [XmlAttribute(AttributeName = "refreshing")]
        public bool Refreshing { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this Refreshing is specified.
        /// </summary>
        /// <value>
        ///     true if this Refreshing is specified; otherwise false.
        /// </value>
        [XmlIgnore]
        public bool RefreshingSpecified { get; set; }

        /// <summary>
        ///     Gets or sets the id of the resource which should be loaded instead of the image
        ///     set by imagePath.
        /// </summary>
        /// <value> The identifier of the resource. </value>
        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary> Gets or sets the semantic error. </summary>
        /// <value> The semantic error. </value>
        [XmlAttribute(AttributeName = "semanticError")]
        public string SemanticError { get; set; }

        /// <summary> Gets or sets the inconsistent flag. </summary>
        /// <value> The inconsistent flag. </value>
        [XmlAttribute(AttributeName = "inconsistentFlag")]
        public string InconsistentFlag { get; set; }

        /// <summary>
        ///     Gets or sets the length of the string.
        /// </summary>
        /// <value> The length of the string. </value>
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this String Length key is specified.
        /// </summary>
        /// <value>
        ///     true if this String Length key is specified; otherwise false.
        /// </value>
        [XmlIgnore]
        public bool StringLengthSpecified { get; set; }

        /// <summary> Gets or sets the tag. </summary>
        /// <value> The tag. </value>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        /// <summary> Gets or sets the tooltip. </summary>
        /// <value> The tooltip. </value>
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary> Gets or sets the unit. </summary>
        /// <value> The unit. </value>
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Null when the element is absent. Mappers keep the layout's validator in that case.
        /// </summary>
        [XmlElement]
        public ValidatorInfo Validator { get; set; }

        /// <summary> Gets or sets the value. </summary>
        /// <value> The value. </value>
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }

        /// <summary> Gets or sets a value indicating whether this control is visible. </summary>
        /// <value> true if this control is visible; otherwise, false. </value>
        [XmlAttribute(AttributeName = "visible")]
        public bool Visible { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this Visible is specified.
        /// </summary>
        /// <value>
        ///     true if this Visible is specified; otherwise false.
        /// </value>
        [XmlIgnore]
        public bool VisibleSpecified { get; set; }

        /// <summary> Gets or sets the width of the control. </summary>
        /// <value> The width of the control. </value>
        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }

        /// <summary> Gets or sets a value indicating whether this Width is specified. </summary>
        /// <value> true if this Width is specified; otherwise false. </value>
        [XmlIgnore]
        public bool WidthSpecified { get; set; }
    }
}
