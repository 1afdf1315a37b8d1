/*
 * FdtControlInfo extended with an optional OverwriteSize element for caption controls, bound by
 * XmlSerializer.
 */
using PTKGenericOfflineUI.Constants;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary>
    /// The FdtCaptionControlInfo type.
    /// </summary>
    public class FdtCaptionControlInfo : FdtControlInfo
    {
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
