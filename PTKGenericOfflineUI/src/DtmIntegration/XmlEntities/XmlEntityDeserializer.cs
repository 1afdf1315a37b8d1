/*
 * Turns XML strings received from the DTM into DtmInfo, UiLayoutDescriptionInfo and ViewDataInfo
 * objects with XmlSerializer. Each read method creates its serializer on first use and keeps it in
 * a static field shared by all instances. It then parses the string through an XmlTextReader whose
 * XmlResolver is null, so external resources referenced by the XML are not loaded. Malformed text
 * or an unexpected root element makes Deserialize throw InvalidOperationException, which
 * DtmController catches.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class XmlEntityDeserializer
    {
        /// <summary>
        /// Each field holds the serializer for one target type. They are created lazily and reused
        /// because building an XmlSerializer for a type is costly.
        /// </summary>
        private static XmlSerializer _dtmInfoSerializer;
        private static XmlSerializer _uiLayoutDescriptionSerializer;
        private static XmlSerializer _viewDataSerializer;

        public DtmInfo ReadDtmStatusInfo(string xml)
        {
            if (_dtmInfoSerializer == null)
            {
                _dtmInfoSerializer = new XmlSerializer(typeof(DtmInfo));
            }

            using (var reader = new StringReader(xml))
            {
                using (var xmlReader = new XmlTextReader(reader))
                {
                    xmlReader.XmlResolver = null;
                    // The as cast yields null instead of throwing if the deserialized object is
                    // not a DtmInfo; the other two methods behave the same for their types.
                    var result = _dtmInfoSerializer.Deserialize(xmlReader) as DtmInfo;
                    return result;
                }
            }
        }

        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            if (_uiLayoutDescriptionSerializer == null)
            {
                _uiLayoutDescriptionSerializer = new XmlSerializer(typeof(UiLayoutDescriptionInfo));
            }

            using (var reader = new StringReader(xml))
            {
                using (var xmlReader = new XmlTextReader(reader))
                {
                    xmlReader.XmlResolver = null;
                    var result = _uiLayoutDescriptionSerializer.Deserialize(xmlReader) as UiLayoutDescriptionInfo;
                    return result;
                }
            }
        }

        public ViewDataInfo ReadViewDataInfo(string xml)
        {
            if (_viewDataSerializer == null)
            {
                _viewDataSerializer = new XmlSerializer(typeof(ViewDataInfo));
            }

            using (var reader = new StringReader(xml))
            {
                using (var xmlReader = new XmlTextReader(reader))
                {
                    xmlReader.XmlResolver = null;
                    var result = _viewDataSerializer.Deserialize(xmlReader) as ViewDataInfo;
                    return result;
                }
            }
        }
    }
}
