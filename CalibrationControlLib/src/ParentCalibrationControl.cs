using System.Collections.Generic;
using System.Windows.Forms;
using CalibrationControlLib.Helper;
using CustomScreenInterface;

namespace CalibrationControlLib
{
    /// <summary>
    /// The load-cell calibration screen: the initiator panel on top, the calibration procedure
    /// panel below it and the navigation bar at the bottom. A user function loads it from its
    /// CustomFunction folder, sets UserFunction and passes device data to SetDataToCustomScreen.
    /// </summary>
    public class ParentCalibrationControl : UserControl, ICustomScreen
    {
        /// <summary>
        /// Created before the navigation bar, whose constructor reads it
        /// </summary>
        private readonly GlobalDataProvider globalDataProvider;

        private readonly NavigationControl navigationControl;

        private IUserFunction userFunction;

        /// <summary>
        /// Parameter writes of the initiator whose result has not arrived yet. Their results are
        /// not command results and are not passed to the navigation bar.
        /// </summary>
        private int pendingParameterWrites;

        private bool isConnected = true;

        public ParentCalibrationControl()
        {
            GlobalData globalData = new GlobalData
            {
                MainScreen = this,
                Collection = new Collection(),
                DataProvider = new DataProvider(),
                CalibrationMessage = new CalibrationMessage(),
                CalibrationProcedure = new CalibrationProcedure()
            };
            globalData.CommandHandler = new CommandHandler(globalData);
            globalData.Initiator = new CalibrationInitiator(globalData);
            globalDataProvider = new GlobalDataProvider(globalData);
            navigationControl = new NavigationControl(this);

            globalData.CalibrationProcedure.Dock = DockStyle.Fill;
            globalData.Initiator.Dock = DockStyle.Top;
            navigationControl.Dock = DockStyle.Bottom;
            Controls.Add(globalData.CalibrationProcedure);
            Controls.Add(globalData.Initiator);
            Controls.Add(navigationControl);
            Name = "ParentCalibrationControl";
            Size = new System.Drawing.Size(871, 520);

            globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithCalibrationScreenLoad;
        }

        #region ICustomScreen

        /// <summary>
        /// Setting it loads the screen's parameters from the data set and checks the legal sealing
        /// switch on the device.
        /// </summary>
        public IUserFunction UserFunction
        {
            get { return userFunction; }
            set
            {
                userFunction = value;
                List<string> parameterIDs = new List<string>(CalibrationInitiator.ParameterIDs);
                parameterIDs.Add(Resources.CommandParameterID);
                globalDataProvider.globalData.Collection.Load(userFunction, parameterIDs);
                globalDataProvider.globalData.Initiator.ShowParameters();
                globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithCalibrationScreenLoad;
            }
        }

        public object GlobaldataProvider
        {
            get { return globalDataProvider; }
        }

        /// <summary>
        /// A parameter list (read results, change indications) or "true"/"false" (write results).
        /// </summary>
        public void SetDataToCustomScreen(object data)
        {
            List<IParameter> parameters = data as List<IParameter>;
            bool isSuccessful;
            if (parameters != null)
            {
                navigationControl.GetReadResult(parameters);
                navigationControl.UpdateCommonParameters(parameters);
            }
            else if (data != null && bool.TryParse(data.ToString(), out isSuccessful))
            {
                if (pendingParameterWrites == 0)
                {
                    navigationControl.GetCommandExecutionResult(isSuccessful);
                    return;
                }
                pendingParameterWrites--;
                if (!isSuccessful)
                {
                    globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.CalibrationInitiator_WriteParameters_Fail);
                }
            }
        }

        /// <summary>
        /// Calibration is disabled while the device is disconnected; on reconnection the screen
        /// starts again from its load state.
        /// </summary>
        public void ConnectionStatusChanged(bool isConnected)
        {
            if (this.isConnected != isConnected)
            {
                this.isConnected = isConnected;
                globalDataProvider.globalData.CurrentCalibrationState = isConnected
                    ? CalibrationStates.InitialStateWithCalibrationScreenLoad
                    : CalibrationStates.CalibrationDisabledState;
            }
        }

        #endregion

        /// <summary>
        /// Starts a device read; the values arrive through SetDataToCustomScreen.
        /// </summary>
        internal void ReadParameters(List<string> parameterIDs)
        {
            List<IParameter> values;
            userFunction.ReadParameters(parameterIDs, out values);
        }

        /// <summary>
        /// Writes to the device; the result arrives through SetDataToCustomScreen. A command that
        /// cannot be sent is reported as failed at once.
        /// </summary>
        internal void WriteParameters(List<IParameter> parameters, bool isCommand)
        {
            if (!isCommand)
            {
                pendingParameterWrites++;
            }
            if (!userFunction.WriteParameters(parameters))
            {
                if (isCommand)
                    navigationControl.GetCommandExecutionResult(false);
                else
                    pendingParameterWrites--;
            }
        }

        /// <summary>
        /// Runs on every change of GlobalData.CurrentCalibrationState.
        /// </summary>
        internal void CalibrationStateChanged()
        {
            navigationControl.ChangeState();
            CalibrationStates state = globalDataProvider.globalData.CurrentCalibrationState;
            CalibrationInitiator initiator = globalDataProvider.globalData.Initiator;
            // The calibration type and values stay fixed while calibration is disabled or a
            // calibration sequence runs on the device (Home ends it).
            switch (state)
            {
                case CalibrationStates.InitialStateWithCalibrationScreenLoad:
                case CalibrationStates.CalibrationDisabledState:
                case CalibrationStates.SpanAdjustmentWithStartClicked:
                case CalibrationStates.SpanAdjustmentWithNextClicked:
                case CalibrationStates.SpanAdjustmentWithSaveClicked:
                case CalibrationStates.PhysicalCalibrationWithStartClicked:
                case CalibrationStates.PhysicalCalibrationWithNext1Clicked:
                case CalibrationStates.PhysicalCalibrationWithNext2Clicked:
                case CalibrationStates.PhysicalCalibrationWithNext3Clicked:
                case CalibrationStates.PhysicalCalibrationWithNext4Clicked:
                case CalibrationStates.PhysicalCalibrationWithSaveClicked:
                case CalibrationStates.ZeroAdjustmentWithStartClicked:
                case CalibrationStates.ZeroAdjustmentWithNextClicked:
                case CalibrationStates.ZeroAdjustmentWithSaveClicked:
                    initiator.Enabled = false;
                    break;
                default:
                    initiator.Enabled = true;
                    break;
            }

            if (state == CalibrationStates.InitialStateWithNoCalibrationSelection)
            {
                initiator.ClearCalibrationSelection();
            }
            // In the load state the legal sealing switch is read; its value decides between the
            // disabled and the no-selection state (NavigationControl.UpdateCommonParameters).
            else if (state == CalibrationStates.InitialStateWithCalibrationScreenLoad && userFunction != null)
            {
                ReadParameters(new List<string> { Resources.Param_Legal_Sealing_Switch_ID });
            }
        }
    }
}
