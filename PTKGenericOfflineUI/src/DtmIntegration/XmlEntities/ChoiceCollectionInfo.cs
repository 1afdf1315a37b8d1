/*
 * XML-serialized holder for the list of repeated Choice elements, each read as a ChoiceInfo.
 */
using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    /// <summary>
    /// The ChoiceCollectionInfo type.
    /// </summary>
    public class ChoiceCollectionInfo
    {
        [XmlElement(ElementName = "Choice", Type = typeof(ChoiceInfo))]
        public ChoiceInfo[] Choices { get; set; }
    }
}
