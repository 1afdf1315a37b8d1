using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary>
    /// All three elements are optional and may be null, so readers must check for null before using
    /// them.
    /// </summary>
    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {
        /// <summary> Gets or sets the choice collection. </summary>
        /// <value> The choice collection. </value>
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        /// <summary> Gets or sets the overwrite label lines information. This overwrite attribute will be present in some editbox controls. </summary>
        /// <value> The overwrite label lines information. </value>
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        /// <summary> Gets or sets the overwrite size information. This overwrite attribute will be present in some editbox controls. </summary>
        /// <value> The overwrite size. </value>
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
