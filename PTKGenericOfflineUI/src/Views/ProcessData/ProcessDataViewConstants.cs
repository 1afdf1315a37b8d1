/*
 * Column identifiers for process data grids: some are column names given as strings, the others
 * are integer indices.
 */
namespace PTKGenericOfflineUI.Views.ProcessData
{
    public class ProcessDataViewConstants
    {
        public const string ColumnParameterName = "columnParameterName";
        public const string ColumnItem = "columnItem";
        /// <summary>
        /// Integer values repeat across constants (ColumnStatus and ColumnTransportType are both 2,
        /// ColumnUserDefinedLabel and ColumnRPI are both 3), so a number alone cannot tell which
        /// constant was meant.
        /// </summary>
        public const int ColumnStatus = 2;
        public const string ColumnSelected = "columnParameterSelection";
        public const string ColumnDataType = "columnParameterDataType";
        public const int ColumnUserDefinedLabel = 3;
        public const string ColumnAddress = "columnParameterAddress";
        public const string ColumnRowSelection = "columnSelectRow";
        public const int ColumnUsed = 0;
        public const int ColumnConnectionName = 1;
        public const int ColumnTransportType = 2;
        public const int ColumnRPI = 3;
        public const int ColumnMode = 4;
    }
}
