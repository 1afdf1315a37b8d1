/*
 * XML layout entity for a bit-enumerated parameter control; on top of the inherited parameter
 * attributes it adds an optional bit enumerator list, a label-line override and a validator.
 */
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public BitEnumeratorListInfo BitEnumeratorList { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement]
        public ValidatorInfo Validator { get; set; }
    }
}
