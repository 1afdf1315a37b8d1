using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// AutoSize and StringLength have no *Specified flag, so a missing attribute reads as false or
    /// 0.
    /// </summary>
    public class FdtTextControlInfo : FdtParameterControlInfo
    {
        /// <summary>
        /// Gets or sets StringLength
        /// </summary>
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        /// <summary>
        /// Gets or sets Used for Autosize property of view model
        /// </summary>
        [XmlAttribute(AttributeName = "autoSize")]
        public bool AutoSize { get; set; }

        /// <summary>
        /// Gets or sets FDT override-size element
        /// </summary>
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        /// <summary>
        /// Gets or sets FDT overwrite-label-lines element
        /// </summary>
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        /// <summary>
        /// Gets or sets Validator
        /// </summary>
        [XmlElement]
        public ValidatorInfo Validator { get; set; }
    }
}
