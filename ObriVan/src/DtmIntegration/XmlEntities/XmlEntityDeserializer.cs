/*
 * Turns XML strings into three entity trees: DTM status, UI layout description and view data. Each
 * method builds its type's XmlSerializer on first use and keeps it in a static field shared by all
 * instances. It then reads the string through an XmlTextReader whose resolver is null, so external
 * entities and DTDs are not fetched.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class XmlEntityDeserializer
    {
        /// <summary>
        /// These fields are static because building an XmlSerializer generates serialization code,
        /// which is costly. One serializer per root type is reused for the whole process.
        /// </summary>
        private static XmlSerializer _dtmInfoSerializer;
        private static XmlSerializer _uiLayoutDescriptionSerializer;
        private static XmlSerializer _viewDataSerializer;

        public DtmInfo ReadDtmStatusInfo(string xml)
        {
            if (_dtmInfoSerializer == null)
            {
                _dtmInfoSerializer = new XmlSerializer(typeof (DtmInfo));
            }
            // A null xml makes the StringReader constructor throw ArgumentNullException.
            using (var sr = new StringReader(xml))
            {
                using (var xmlReader = new XmlTextReader(sr))
                {
                    xmlReader.XmlResolver = null;
                    // Malformed XML or an unexpected root element makes Deserialize throw
                    // InvalidOperationException. The "as" cast returns null only for a result of
                    // another type.
                    var entity = _dtmInfoSerializer.Deserialize(xmlReader) as DtmInfo;
                    return entity;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern as ReadDtmStatusInfo, with the UILayoutDescription root element.
        /// </summary>
        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            if (_uiLayoutDescriptionSerializer == null)
            {
                _uiLayoutDescriptionSerializer = new XmlSerializer(typeof (UiLayoutDescriptionInfo));
            }
            using (var sr = new StringReader(xml))
            {
                using (var xmlReader = new XmlTextReader(sr))
                {
                    xmlReader.XmlResolver = null;
                    var entity = _uiLayoutDescriptionSerializer.Deserialize(xmlReader) as UiLayoutDescriptionInfo;
                    return entity;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern, with ViewDataInfo as the root type.
        /// </summary>
        public ViewDataInfo ReadViewDataInfo(string xml)
        {
            if (_viewDataSerializer == null)
            {
                _viewDataSerializer = new XmlSerializer(typeof (ViewDataInfo));
            }
            using (var sr = new StringReader(xml))
            {
                using (var xmlReader = new XmlTextReader(sr))
                {
                    xmlReader.XmlResolver = null;
                    var entity = _viewDataSerializer.Deserialize(xmlReader) as ViewDataInfo;
                    return entity;
                }
            }
        }
    }
}
