using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    /// <summary>
    /// Min and Max are kept as text, so numeric parsing, if any, depends on the validator type.
    /// </summary>
    public class ValidatorInfo
    {
        /// <summary>
        /// Gets or sets Validator Type
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets Min
        /// </summary>
        [XmlAttribute(AttributeName = "min")]
        public string Min { get; set; }

        /// <summary>
        /// Gets or sets Max
        /// </summary>
        [XmlAttribute(AttributeName = "max")]
        public string Max { get; set; }
    }
}
