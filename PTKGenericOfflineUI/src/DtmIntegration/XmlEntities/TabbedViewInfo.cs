/*
 * XML shape for a tabbed layout whose tabs are read from GenericView child elements into an array
 * typed as the ViewLayoutInfo base.
 */
namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    public class TabbedViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// Only GenericView elements are mapped, so every item deserialized here is a
        /// GenericViewInfo.
        /// </summary>
        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        public ViewLayoutInfo[] TabbedViews { get; set; }
    }
}
