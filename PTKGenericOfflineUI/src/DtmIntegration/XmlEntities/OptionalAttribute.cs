using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
	public class OptionalAttribute<TBaseType> : IXmlSerializable
	{
		public bool HasValue { get; private set; }
		public TBaseType Value { get; private set; }

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// An element marked nil="true" yields HasValue false and leaves Value at its default.
		/// Any other content is converted with Convert.ChangeType, which throws on text that does
		/// not fit TBaseType. The whole element is consumed, so the reader continues after it.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (reader.GetAttribute("nil") == "true") {
				HasValue = false;
				reader.Skip();
				return;
			}

			Value = (TBaseType)System.Convert.ChangeType(reader.ReadElementContentAsString(), typeof(TBaseType));
			HasValue = true;
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			throw new System.NotImplementedException();
		}
	}
}
