using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Static text: both overrides stay null when their elements are absent.
    /// </summary>
    public class FdtStaticTextControlInfo : FdtControlInfo
    {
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
    }
}
