using System;
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Represents a Button control as specified in the device description's UiDescription.xml.
    /// </summary>
    public class FdtButtonControlInfo : FdtControlInfo
    {
        /// <summary>
        /// Defaults to 0 when the attribute is absent from the XML.
        /// </summary>
        [XmlAttribute(AttributeName = "actionId")]
        public Int32 ActionId { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public String Tooltip { get; set; }
    }
}
