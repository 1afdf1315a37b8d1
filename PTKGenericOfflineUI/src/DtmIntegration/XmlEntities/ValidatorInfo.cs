/*
 * Deserializes a validator's type name and its min and max bounds as raw strings; CreateValidator
 * converts them to numbers only for the types it recognizes.
 */
using System;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    public class ValidatorInfo
    {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "min")]
        public string Min { get; set; }

        [XmlAttribute(AttributeName = "max")]
        public string Max { get; set; }
    }
}
