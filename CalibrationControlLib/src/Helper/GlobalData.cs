namespace CalibrationControlLib.Helper
{
    /// <summary>
    /// Hands the screen's global data to the controls of the calibration screen.
    /// </summary>
    public class GlobalDataProvider
    {
        /// <summary>
        /// The data shared by the main screen, its panels and the navigation bar
        /// </summary>
        public readonly GlobalData globalData;

        public GlobalDataProvider(GlobalData data)
        {
            globalData = data;
        }
    }

    /// <summary>
    /// The parts of the calibration screen and the current calibration state.
    /// </summary>
    public class GlobalData
    {
        private CalibrationStates currentCalibrationState;

        /// <summary>
        /// Setting the state lets the main screen lay out the navigation bar and panels for it at
        /// once.
        /// </summary>
        public CalibrationStates CurrentCalibrationState
        {
            get { return currentCalibrationState; }
            set
            {
                currentCalibrationState = value;
                MainScreen.CalibrationStateChanged();
            }
        }

        public ParentCalibrationControl MainScreen { get; set; }

        public CalibrationInitiator Initiator { get; set; }

        public CalibrationProcedure CalibrationProcedure { get; set; }

        public CalibrationMessage CalibrationMessage { get; set; }

        public Collection Collection { get; set; }

        public DataProvider DataProvider { get; set; }

        public CommandHandler CommandHandler { get; set; }
    }
}
