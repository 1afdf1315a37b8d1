using System.Xml;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary> Represents a button control in an layout XML. </summary>
    public class FdtButtonControlInfo : FdtControlInfo
    {
        /// <summary> Gets or sets the action identifier. </summary>
        /// <value> The action identifier. </value>
        [XmlAttribute(AttributeName = "actionId")]
        public int ActionId { get; set; }

        /// <summary> Gets or sets the tooltip. </summary>
        /// <value> The tooltip. </value>
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }
    }
}
