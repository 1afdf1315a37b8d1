/*
 * Control placement read from XML attributes, either as a column and row break or as x and y
 * coordinates.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class LocationInfo
    {
        /// <summary>
        /// These defaults apply when the XML omits the attribute: column 0 and a new row, while x
        /// and y stay 0.
        /// </summary>
        public LocationInfo()
        {
            Column = 0;
            NewRow = true;
        }

        [XmlAttribute(AttributeName = "column")]
        public int Column { get; set; }

        [XmlAttribute(AttributeName = "x")]
        public int LocationX { get; set; }

        [XmlAttribute(AttributeName = "y")]
        public int LocationY { get; set; }

        [XmlAttribute(AttributeName = "newRow")]
        public bool NewRow { get; set; }
    }
}
