/*
 * Deserialized description of a bit-enumerated parameter control. It adds a bit enumerator list, a
 * label line override and a validator as child elements, each left null when its element is
 * absent.
 */
using System.Xml.Serialization;

namespace SelmeRio.DtmIntegration.XmlEntities
{
    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        [XmlElement()]
        public BitEnumeratorListInfo BitEnumeratorList { get; set; }

        [XmlElement()]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement()]
        public ValidatorInfo Validator { get; set; }
    }
}
