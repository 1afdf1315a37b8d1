/*
 * XmlSerializer bindings for two roots: a ViewData element that holds repeated ControlData
 * entries, and a DTMInfo element whose attributes describe a DTM's name, states and user level.
 */
using PTKGenericOfflineUI.Constants;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "ViewData")]
    public class ViewDataInfo
    {
        /// <summary>
        /// Each ControlData child element becomes one array entry, in document order.
        /// </summary>
        [XmlElement(ElementName = "ControlData", Type = typeof(ControlDataInfo))]
        public ControlDataInfo[] ControlData { get; set; }
    }

    [XmlRoot(ElementName = "DTMInfo")]
    public class DtmInfo
    {
        [XmlAttribute(AttributeName = "dataSetState")]
        public string DataSetState { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string DtmName {get; set;}

        [XmlAttribute(AttributeName = "isCommunicating")]
        public bool IsCommunicating {get;set;}

        /// <summary>
        /// XmlSerializer pairs this flag with IsCommunicating by name: it is set when the attribute
        /// was read, and the attribute is written only while this flag is true.
        /// </summary>
        public bool IsCommunicatingSpecified {get;set;}

        [XmlAttribute(AttributeName = "isPrivateDialogEnabled")]
        public bool IsPrivateDialogEnabled {get;set;}

        /// <summary>
        /// Same pairing for IsPrivateDialogEnabled: the attribute is written only while this flag
        /// is true.
        /// </summary>
        public bool IsPrivateDialogEnabledSpecified {get;set;}
        
        [XmlAttribute(AttributeName = "modifiedInDevice")]
        public string ModifiedInDevice { get; set; }

        [XmlAttribute(AttributeName = "state")]
        public string State { get; set; }

        [XmlAttribute(AttributeName = "userLevel")]
        public string UserLevel { get; set; }
    }
}
