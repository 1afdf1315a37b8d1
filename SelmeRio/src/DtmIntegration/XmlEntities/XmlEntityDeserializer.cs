/*
 * Turns XML strings into DtmInfo, UiLayoutDescriptionInfo and ViewDataInfo objects. Each method
 * lazily creates one XmlSerializer for its type and stores it in a static field shared by all
 * instances. It then reads the string through an XmlTextReader with DTD processing prohibited.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class XmlEntityDeserializer
    {
        /// <summary>
        /// Static fields let one serializer per type be built on first use and reused by every
        /// later call on any instance.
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
            // A null xml makes the StringReader constructor throw ArgumentNullException before
            // anything is parsed.
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    // With Prohibit, the reader throws XmlException when the input contains a
                    // DOCTYPE declaration, so no DTD or entity definitions are processed.
                    xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                    // Malformed XML or a root element that does not match DtmInfo makes
                    // Deserialize throw InvalidOperationException; the as cast yields null instead
                    // of throwing for a non-DtmInfo result.
                    DtmInfo result = _dtmInfoSerializer.Deserialize(xmlTextReader) as DtmInfo;
                    return result;
                }
            }
        }

        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            if(_uiLayoutDescriptionSerializer == null)
            {
                _uiLayoutDescriptionSerializer = new XmlSerializer(typeof(UiLayoutDescriptionInfo));
            }
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    // Same DTD prohibition and error behaviour as ReadDtmStatusInfo, for layout
                    // descriptions.
                    xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                    UiLayoutDescriptionInfo result = _uiLayoutDescriptionSerializer.Deserialize(xmlTextReader) as UiLayoutDescriptionInfo;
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
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    // Same DTD prohibition and error behaviour as ReadDtmStatusInfo, for view
                    // data.
                    xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                    ViewDataInfo result = _viewDataSerializer.Deserialize(xmlTextReader) as ViewDataInfo;
                    return result;
                }
            }
        }
    }
}
