/*
 * Declares two empty types with no fields or behavior.
 */
namespace PTKGenericOfflineUI.Helpers
{
	public class IECStructDataType 
	{
	}
    public class IECEnumDataType 
    {
    }
}
