/*
 * Root ViewData element; its repeated ControlData children each carry runtime values for one
 * control.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "ViewData")]
    public class ViewDataInfo
    {
        [XmlElement(ElementName = "ControlData", Type = typeof(ControlDataInfo))]
        public ControlDataInfo[] ControlData { get; set; }
    }
}
