using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
   /// <summary>
   /// Attributes shared by all view layouts. The XML attribute name is spelled "autoSizeLables",
   /// and documents must use that exact spelling to bind.
   /// </summary>
   public class ViewLayoutInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether labels computed the automatic the default or the value is overwritten.
        /// </summary>
        [XmlAttribute(AttributeName = "autoSizeLables")]
        public bool AutoSizeLabelWidths { get; set; }

        /// <summary>
        /// Gets or sets the help context id.
        /// </summary>
        [XmlAttribute(AttributeName = "helpContextId")]
        public string HelpContextId { get; set; }
        

        /// <summary>
        /// Gets or sets the view id.
        /// </summary>
        [XmlAttribute(AttributeName = "viewId")]
        public string ViewId { get; set; }
    }
}
