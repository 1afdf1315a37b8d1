namespace PTKGenericOfflineUI.Views.Configuration
{
    /// <summary>
    ///     Contains various constants used in the configuration view.
    /// </summary>
    public class ConfigurationViewConstants
    {
        /// <summary>
        ///     Represents column Parameter Name
        /// </summary>
        public const int ColumnParameterName = 0;

        /// <summary>
        ///     Represents column Status
        /// </summary>
        public const int ColumnStatus = 1;

        /// <summary>
        ///     Represents column Current Value
        /// </summary>
        public const int ColumnCurrentValue = 2;

        /// <summary>
        ///     Represents column Default Value Value
        /// </summary>
        public const int ColumnDefaultValue = 3;

        /// <summary>
        ///     Represents column Unit
        /// </summary>
        public const int ColumnUnit = 4;

        /// <summary>
        ///     Represents column Minimum Value
        /// </summary>
        public const int ColumnMinimumValue = 5;

        /// <summary>
        ///     Represents column Maximum Value
        /// </summary> 
        public const int ColumnMaximumValue = 6;

        /// <summary>
        ///     Represents column Address
        /// </summary>
        public const int ColumnAddress = 7;
    }
}
