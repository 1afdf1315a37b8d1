/*
 * Describes a validator by a type string and min/max bounds. The bounds stay text because their
 * parsing depends on the type: Int64 for numericRange, and culture-invariant double for
 * numericRange_double.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class ValidatorInfo
    {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "min")]
        public string Min { get; set; }

        [XmlAttribute(AttributeName = "max")]
        public string Max { get; set; }

        public ValidatorInfo()
        {
        }
    }
}
