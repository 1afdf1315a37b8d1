namespace PTKGenericOfflineUI.Constants
{
    /// <summary>
    ///     Specifies all the update-reason, DTM can call the method for UI updation.
    /// </summary>
    public class UpdateReason : DtmIntegration.Constants.UpdateReason
    {       
        /// <summary>
        /// Stands for Load Layout.
        /// </summary>
        public const int UpdateReasonLoadLayout = 130;

        /// <summary>
        /// Stands for update of the view data.
        /// </summary>
        public const int UpdateReasonUpdateViewData = 100;

        /// <summary>
        /// Stands for the dtm instance comes online.
        /// </summary>
        public const int UpdateReasonConnect = 101;

        /// <summary>
        /// Stands for the dtm instance goes offline.
        /// </summary>
        public const int UpdateReasonDisConnect = 102;

        /// <summary>
        /// Key for Value as it is processed according to offline standards
        /// </summary>
        public const string ItemKeySetValue = "SetValue::";
    }
}
