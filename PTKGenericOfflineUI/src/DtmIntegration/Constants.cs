using System.Diagnostics.CodeAnalysis;

namespace PTKGenericOfflineUI.DtmIntegration
{
    /// <summary>
    ///     Represents the Common constants.
    /// </summary>
    [SuppressMessage("StyleCop.Csharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "This Class contains logically grouped constants.")]
    public class Constants
    {
        /// <summary>
        /// Specifies the possible data set states
        /// </summary>
        public enum DataSetState
        {
            /// <summary>
            /// default state - loading or nothing available
            /// </summary>
            Default = 0,

            /// <summary>
            /// dataset modified and valid
            /// </summary>
            ValidModified = 1,

            /// <summary>
            /// contains wrong values. device will not able to apply values
            /// </summary>
            InvalidModified = 2,

            /// <summary>
            /// all data complete loaded from device
            /// </summary>
            AllDataLoaded = 3
        }

        /// <summary>
        /// Specifies the available dtm states
        /// </summary>
        public enum DtmState
        {
            /// <summary>
            /// The dtm state is not known.
            ///     
            /// If Dtm switches to this state, one possibility is that we
            ///     
            /// should stop the ping command.
            /// </summary>
            Up,

            /// <summary>
            /// New device created.
            /// </summary>
            NewCreated,

            /// <summary>
            /// New device commissioned and probably online mode.
            /// </summary>
            NewEnabled,

            /// <summary>
            /// An existing device created.
            /// </summary>
            ExistingCreated,

            /// <summary>
            /// Device configured and online or offline?
            /// </summary>
            Running,

            /// <summary>
            /// Device configured
            /// </summary>
            Configured,

            /// <summary>
            /// Device is going to be offline.
            /// </summary>
            GoingOffline,

            /// <summary>
            /// Device online
            /// </summary>
            Online,

            /// <summary>
            /// Device is going to be online.
            /// </summary>
            GoingOnline,

            /// <summary>
            /// Destroyed
            /// </summary>
            Destroyed,

            /// <summary>
            /// Communication set.
            /// </summary>
            CommunicationSet,

            /// <summary>
            /// Some exception occurred.
            /// </summary>
            Zombie,

            /// <summary>
            /// Device is aborted
            /// </summary>
            Aborted,
        }

        /// <summary>
        /// Specifies all the update-reason, DTM can call the method for UI updation.
        /// </summary>
        public class UpdateReason
        {
            /// <summary>
            /// Stands for DTM status changed.
            /// </summary>
            public const int DtmStatusChanged = 1;
        }
    }
}
