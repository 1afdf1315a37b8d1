using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Caption control entry from the layout XML, adding an optional size override to the common
    /// control fields.
    /// </summary>
    public class FdtCaptionControlInfo : FdtControlInfo
    {
        /// <summary>This member determines whether the ControlWidth and ControlHeight element are used instead of either
        /// the native width/height of the concrete UI control or an external override defined in the FDT specification.</summary>
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
