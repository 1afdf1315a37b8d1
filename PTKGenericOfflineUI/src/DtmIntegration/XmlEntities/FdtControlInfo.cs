using System.Xml.Serialization;

namespace PTKGenericOfflineUI.DtmIntegration.XmlEntities
{
	/// <summary>
	/// Xml-serializable entity describing a control in the XML control tree structure.
	/// </summary>
	public class FdtControlInfo
	{
		#region Constructors
		/// <summary>
		/// Default constructor. Controls are enabled by default.
		/// </summary>
		public FdtControlInfo()
		{
			// XML deserialization only writes attributes that are present, so setting Enabled here
			// makes a control with no "enabled" attribute come out enabled instead of taking the
			// bool default of false.
			Enabled = true;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the control identifier.
		/// </summary>
		[XmlAttribute(AttributeName = "controlId")]
		public string ControlId { get; set; }

		/// <summary>
		/// Gets or sets the group type.
		/// </summary>
		[XmlAttribute(AttributeName = "groupType")]
		public string GroupType { get; set; }

		/// <summary>
		/// Gets or sets the label.
		/// </summary>
		[XmlAttribute(AttributeName = "label")]
		public string Label { get; set; }

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		[XmlAttribute(AttributeName = "tag")]
		public string Tag { get; set; }

		/// <summary>
		/// Gets or sets whether the control is enabled.
		/// </summary>
		[XmlAttribute(AttributeName = "enabled")]
		public bool Enabled { get; set; }

		/// <summary>
		/// Gets or sets the location of the control.
		/// </summary>
		[XmlElement]
		public LocationInfo Location { get; set; }
		#endregion
	}
}
