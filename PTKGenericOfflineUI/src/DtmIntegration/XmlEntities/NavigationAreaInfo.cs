using System;
using System.Xml;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary> Represents item menuInformation element of the layout XML file. </summary>
    /// <remarks>This class represents the application menuInformation information.</remarks>
    public class NavigationAreaInfo
    {
        /// <summary>
        ///     Gets or sets the application menuEntries for old menuInformation element.
        /// </summary>
        /// <value> The menuEntries element. </value>
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        /// <summary>
        /// Gets or sets the hide attribute
        /// </summary>
        /// <value>Hide attribute</value>
        [XmlAttribute(AttributeName = "hide")]
        public String Hide { get; set; }
    }
}
