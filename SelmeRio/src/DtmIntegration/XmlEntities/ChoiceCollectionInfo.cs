/*
 * Holds the repeated Choice elements of a ControlData element as an array of ChoiceInfo.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class ChoiceCollectionInfo
    {
        [XmlElement(ElementName = "Choice", Type = typeof(ChoiceInfo))]
        public ChoiceInfo[] Choices { get; set; }
    }
}
