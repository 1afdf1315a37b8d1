/*
 * Enum and constant definitions for the DTM integration; DtmController.OnUpdateUi compares an
 * update reason with UpdateReason.DtmStatusChanged to decide whether to re-map DTM status.
 */
namespace SelmeRio.DtmIntegration
{
    public class Constants
    {
        /// <summary>
        /// Values get implicit numbers from zero in declaration order, so inserting or reordering
        /// members shifts them.
        /// </summary>
        public enum DtmState
        {
            Up,
            NewCreated,
            NewEnabled,
            ExistingCreated,
            Running,
            Configured,
            GoingOffline,
            Online,
            GoingOnline,
            Destroyed,
            CommunicationSet,
            Zombie,
            Aborted
        };

        public enum DataSetState
        {
            Default,
            ValidModified,
            InvalidModified,
            AllDataLoaded
        };

        public class UpdateReason
        {

            /// <summary>
            /// DTM Status has changed.
            /// </summary>
            public const int DtmStatusChanged = 1;
        }
    }
}
