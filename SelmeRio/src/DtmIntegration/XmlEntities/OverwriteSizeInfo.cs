/*
 * Optional size override for a control's height and width. The constructor sets both to 0, the
 * same value an absent attribute leaves.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class OverwriteSizeInfo
    {
        public OverwriteSizeInfo()
        {
            this.ControlWidth = 0;
            this.ControlHeight = 0;
        }

        [XmlAttribute(AttributeName = "controlHeight")]
        public int ControlHeight { get; set; }

        [XmlAttribute(AttributeName = "controlWidth")]
        public int ControlWidth { get; set; }
    }
}
