/*
 * Holds a control width and height override read from the controlWidth and controlHeight XML
 * attributes, each staying 0 when its attribute is absent.
 */
using System.Xml.Serialization;
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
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
