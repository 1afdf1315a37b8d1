using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
   /// <summary>
   /// Adds the tooltip and unit layout attributes shared by all parameter controls.
   /// </summary>
   public class FdtParameterControlInfo : FdtControlInfo
    {/// <summary>
        /// Gets or sets the tooltip, which is shown in the tooltip.
        /// </summary>
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets the unit, which is shown next to the control.
        /// </summary>
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
   }
}
