namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml.Serialization.Advanced;
    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// Only reading is supported; serializing this type throws NotSupportedException.
    /// </summary>
    public class OptionalAttribute<TBaseType> : IXmlSerializable
    {
        public Boolean HasValue { get; private set; }

        public TBaseType Value { get; private set; }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Only an attribute named exactly "nil" with the value "true" marks the value absent;
            // Value then keeps its default. Either way the whole element is consumed.
            if (reader.GetAttribute("nil") == "true")
            {
                this.HasValue = false;
                reader.Skip();
                return;
            }

            // The element's text is converted with the current culture, and a failed
            // conversion throws out of deserialization.
            this.Value = (TBaseType)Convert.ChangeType(reader.ReadElementContentAsString(), typeof(TBaseType));
            this.HasValue = true;
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }
}
