// ReSharper disable CheckNamespace

namespace PTKGenericOfflineUI.Helpers
{
    /// <summary> This structure represents the IEC Integer type and 8-bit data type. </summary>
    internal class IECByteDataType
    {
    }
}
