/*
 * Adds the tooltip and unit attributes that ParameterControlDataMapper copies onto every parameter
 * view model.
 */
namespace SelmeRio.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtParameterControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
    }
}
