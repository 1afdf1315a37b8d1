using System.Xml.Serialization;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.Views.ProcessData
{
	/// <summary>
	/// Xml-serializable entity representing a single PTK device control process data item in XML control tree structure.
	/// </summary>
	public class ProcessDataControlXmlEntity : FdtControlInfo
	{
		#region Constructors
		/// <summary>
		/// Default constructor. (Required by XML serialization.)
		/// </summary>
		/// <remarks>Initializes a new instance of the <see cref="ProcessDataControlXmlEntity"/> class.</remarks>
		public ProcessDataControlXmlEntity()
		{
		}
		
		#endregion

	}
	
}
