/*
 * Holds the XML attributes that place a control in a grid and the override elements of static text
 * controls.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System;
    using System.Xml.Serialization;

    public class LocationInfo
    {
        /// <summary>
        /// XmlSerializer sets only the attributes that are present, so a missing column stays 0 and
        /// a missing newRow stays true.
        /// </summary>
        public LocationInfo()
        {
            this.Column = 0;
            this.NewRow = true;
        }

        [XmlAttribute(AttributeName = "column")]
        public Int32 Column { get; set; }

        [XmlAttribute(AttributeName = "x")]
        public Int32 LocationX { get; set; }

        [XmlAttribute(AttributeName = "y")]
        public Int32 LocationY { get; set; }

        [XmlAttribute(AttributeName = "newRow")]
        public Boolean NewRow { get; set; }
    }

    public class FdtStaticTextControlInfo : FdtControlInfo
    {
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
