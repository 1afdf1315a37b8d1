/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace PTKGenericOfflineUI.Helpers
{
    class IECWordDataType
    {
        public IECWordDataType()
        {
        }
    }
}
