using PTKGenericOfflineUI.views;

namespace PTKGenericOfflineUI.Resources
{
    /// <summary>
    /// Fixed values of the identification page: parameter ids of the rack and slot settings, the
    /// "modified" flag and the parts of the device name used for DHCP discovery.
    /// </summary>
    public static class ConstValues
    {
        public const string STR_ZERO = "0";
        public const string ONE = "1";

        /// <summary>
        /// Length of the product name prefix <see cref="BME"/> that is not shown.
        /// </summary>
        public const int THREE = 3;

        public const string BME = "BME";
        public const string TRUE = "true";

        /// <summary>
        /// Rack prefix of the device name, and the short form of <see cref="CRA"/>.
        /// </summary>
        public const string C = "C";
        public const string CRA = "CRA";
        public const string UNDERSCORE = "_";

        /// <summary>
        /// Name of the property that carries the identity XML.
        /// </summary>
        public const string IdentityValue = IdentityControlViewModel.PropertyNames.IDENTITY_VALUE;

        public const string Rack_Iden_ID = "Rack_Iden_ID";
        public const string Rack_Num_ID = "Rack_Num_ID";
        public const string Slot_Num_ID = "Slot_Num_ID";
    }
}
