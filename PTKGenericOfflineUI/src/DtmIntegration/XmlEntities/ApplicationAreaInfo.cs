using System.Xml;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Represents application information of the device.
    /// </summary>
    /// <remarks>This class represents the application information for the device.</remarks>
    public class ApplicationAreaInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether the icon tooltip is enabled or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if icon tooltip is enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute(AttributeName = "enableIconTooltip")]
        public bool EnableIconTooltip { get; set; }

        /// <summary>
        /// Gets or sets the array of applicationViews attribute of the device application.
        /// </summary>
        /// <value>
        /// The ApplicationViews array.
        /// </value>
        [XmlElement(ElementName = "TabbedContainer", Type = typeof(TabbedViewInfo))]
        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        public ViewLayoutInfo[] ApplicationViews { get; set; }
    }
}
