using System.Xml;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class LocationInfo
    {
        /// <summary>
        /// Without a column attribute a control starts at column 0, and without a newRow attribute
        /// it starts a new row. X and Y default to 0.
        /// </summary>
        public LocationInfo()
        {
            Column = 0;
            NewRow = true;
        }

        /// <summary> Gets or sets the column as an Integer value. </summary>
        /// <value> The column. </value>
        [XmlAttribute(AttributeName = "column")]
        public int Column { get; set; }

        /// <summary> Gets or sets the x coordinate. </summary>
        /// <value> The x coordinate value. </value>
        [XmlAttribute(AttributeName = "x")]
        public int LocationX { get; set; }

        /// <summary> Gets or sets the y coordinate. </summary>
        /// <value> The y coordinate value. </value>
        [XmlAttribute(AttributeName = "y")]
        public int LocationY { get; set; }

        /// <summary> Gets or sets the new row flag. </summary>
        /// <value> if new row field present value is true else false. </value>
        [XmlAttribute(AttributeName = "newRow")]
        public bool NewRow { get; set; }
    }
}
