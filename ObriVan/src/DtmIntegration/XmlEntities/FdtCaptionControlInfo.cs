using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// A caption only carries a size override. It has no label lines or parameter data.
    /// </summary>
    public class FdtCaptionControlInfo : FdtControlInfo
    {
        /// <summary>
        /// Gets or sets FDT override-size element
        /// </summary>
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
