// ReSharper disable CheckNamespace

namespace PTKGenericOfflineUI.Helpers
{
    /// <summary> This class represents the IEC double word data type. </summary>
    internal class IECDwordDataType
    {
    }
}
