/*
 * Deserialized from a DTMInfo root element. It holds the DTM's name, its data-set, device and
 * user-level states as text, and two boolean flags, each paired with a Specified property that
 * tells whether the attribute was present.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "DTMInfo")]
    public class DtmInfo
    {
        [XmlAttribute(AttributeName = "dataSetState")]
        public string DataSetState { get; set; }

        /// <summary>
        /// Read from the XML attribute "name".
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string DtmName { get; set; }

        [XmlAttribute(AttributeName = "isCommunicating")]
        public bool IsCommunicating { get; set; }

        public bool IsCommunicatingSpecified { get; set; }

        [XmlAttribute(AttributeName = "isPrivateDialogEnabled")]
        public bool IsPrivateDialogEnabled { get; set; }

        public bool IsPrivateDialogEnabledSpecified { get; set; }

        [XmlAttribute(AttributeName = "modifiedInDevice")]
        public string ModifiedInDevice { get; set; }

        [XmlAttribute(AttributeName = "state")]
        public string State { get; set; }

        [XmlAttribute(AttributeName = "userLevel")]
        public string UserLevel { get; set; }
    }
}
