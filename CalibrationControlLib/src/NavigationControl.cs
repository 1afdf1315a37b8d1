/*
 * Drives the calibration screen's bottom button bar and the sequence of device commands behind it.
 * ButtonClicked reads the shared CurrentCalibrationState in globalData and, for each button,
 * either moves to a new state or sends a device command. ChangeState maps each state to a function
 * that relabels the buttons and shows or hides them, and several of those functions call
 * WriteParameters, which picks the command for the current state. The private commandState field
 * is set before each SendCommand, and GetCommandExecutionResult uses it to choose the next step:
 * chain a store command, read the factory measurement, report through a dialog or offer a
 * transfer. GetReadResult handles read results, sending the transfer read-back to the DTM function
 * while IsDTMFunctionExecutionInProgress is set and otherwise showing the measured segment result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalibrationControlLib.Helper;
using CustomScreenInterface;
using System.Diagnostics;
using System.Globalization;
namespace CalibrationControlLib
{
    /// <summary>
    /// One control owns five buttons and a progress image, but only two buttons carry most roles.
    /// Apply is shown as Apply, Retry or Next, and Start as Start, Save Memory or Restart. The
    /// handlers therefore tell roles apart by the calibration state and, in several cases, by the
    /// button's current text.
    /// </summary>
    public class NavigationControl : UserControl, ICalibrationStateManager
    {
        /// <summary>
        /// Variable used to store which command is sent to the device
        /// </summary>
        private CommandState commandState;
        /// <summary>
        /// Private variables to be used and accessed in the programs
        /// </summary>
        private ICustomScreen parentControl;

        /// <summary>
        /// This holds the information about the global data
        /// </summary>
        private GlobalDataProvider globalDataProvider;

        /// <summary>
        /// Set to true only when the operator agrees to save to the server. GetReadResult clears
        /// it when the parameter read-back has been handed to the DTM's transfer function.
        /// </summary>
        public bool IsDTMFunctionExecutionInProgress { get; set; }



        /// <summary>
        /// Private delegate for invoking the dispose on the control thread
        /// </summary>
        /// <param name="isDispose"></param>
        private delegate void DisposeInvoker(Boolean isDispose);

        /// <summary>
        /// Command state variable to store the current command state
        /// </summary>
		public enum CommandState
        {
            /// <summary>
            /// A Sending* value marks a command whose completion GetCommandExecutionResult handles.
            /// A Reading* value marks a factory-measurement read whose result GetReadResult
            /// handles. The theoretical scaling value is used for both the scaling and the zero
            /// command, because PerformTheoriticalCalibration sets it for either choice.
            /// </summary>
            SendingTheoriticalScalingCommand,
            SendingTheoriticalStoreCalibrationCommand,
            SendingSpanAdjustmentCommand,
            /// <summary>
            /// The idle value. Results that arrive while it is set fall through to the default
            /// branches of both result handlers and are ignored.
            /// </summary>
            NoCommandInProgress,
            /// <summary>
            /// Set after a span adjustment command succeeds. The factory-measurement read that
            /// follows is then handled by the first case in GetReadResult.
            /// </summary>
            ReadingFactMeasurementWithSpanAdjustment,
            SendingSpanAdjustmentStoreCalibrationCommand,
            SendingStartPhysicalCalibrationCommand,
            SendingPhysicalCalibrationZeroAcquisitionCommand,
            /// <summary>
            /// Reading states for the physical calibration sequence, one per acquisition step:
            /// zero, then segments 1 to 3. Each is set only after the matching acquisition command
            /// reports success.
            /// </summary>
            ReadingFactMeasurementAfterPhyCalibZeroAdjustment,
            ReadingFactMeasurementAfterPhyCalibSeg1,
            ReadingFactMeasurementAfterPhyCalibSeg2,
            ReadingFactMeasurementAfterPhyCalibSeg3,
            SendingPhyCalibSegment1AcqCommand,
            SendingPhyCalibSegment2AcqCommand,
            SendingPhyCalibSegment3AcqCommand,
            SendingPhyCalibSaveCommand,
            SendingZeroAdjustmentCommand,
            ReadingFactMeasurementAfterZeroAdjustment,
            SendingZeroAdjustmentSaveCommand,
            SendingSpanAdjustmentStartCommand,
            /// <summary>
            /// Set only by the Home button. Its completion clears the progress message and, on
            /// success, returns to the no-calibration state.
            /// </summary>
            sendingCancelCommand
        }

        /// <summary>
        /// Getter for the Start button
        /// </summary>
        public Button StartButton
        {
            // The same button serves as Start, Save Memory and Restart. Which role it has depends
            // on the last ChangeStartButtonState, ChangeSaveButtonState or
            // ChangeRestartButtonState call.
            get { return startButton; }
        }

        /// <summary>
        /// Getter for the Apply button
        /// </summary>
        public Button ApplyButton
        {
            // The same button serves as Apply, Retry and Next, through ChangeApplyButtonState,
            // ChangeRetryButtonState and ChangeNextButtonState respectively.
            get { return applyButton; }
        }

        /// <summary>
        /// Getter for the Home button
        /// </summary>
        public Button HomeButton
        {
            // Shown only in states where a calibration is running. While it is visible the Cancel
            // button is hidden, and the reverse also holds (see ChangeHomeButtonState).
            get { return homeButton; }
        }

        /// <summary>
        /// Getter for the picture box
        /// </summary>
        public PictureBox ProgressImage
        {
            // The animated progress strip. The screen-load, disabled and no-calibration states
            // hide it.
            get { return pictureBox; }
        }

        /// <summary>
        /// Getter for the transfer button
        /// </summary>
        public Button TransferButton
        {
            // Clicking it goes straight to the save-to-server confirmation in
            // InitiateTransferToFDRCommand. The same confirmation also follows every successful
            // store command.
            get { return transferButton; }
        }

        /// <summary>
        /// This is to initialize the global data provider and event handlers
        /// </summary>
        /// <param name="parentcontrol"></param>
        public NavigationControl(ICustomScreen parentcontrol)
        {
            // The provider is taken from the parent before the child controls are built.
            // InitializeComponent must run before InitializeEventHandlers, because the button
            // fields are null until the designer code creates them.
            parentControl = parentcontrol;
            // The cast with as yields null if the parent's provider is not a GlobalDataProvider.
            // Every later member access then fails with a NullReferenceException.
            globalDataProvider = parentControl.GlobaldataProvider as GlobalDataProvider;
            InitializeComponent();
            InitializeEventHandlers();
        }

        /// <summary>
        /// This is to add event handlers to the buttons created
        /// </summary>
        private void InitializeEventHandlers()
        {
            // All five buttons share one handler. It compares the sender reference with each
            // button, so adding a button here also needs a matching branch in ButtonClicked.
            StartButton.Click += ButtonClicked;
            ApplyButton.Click += ButtonClicked;
            HomeButton.Click += ButtonClicked;
            cancelButton.Click += ButtonClicked;
            transferButton.Click += ButtonClicked;
        }

        /// <summary>
        /// This is the single button handler, which handles the clicks of all the buttons by checking
        /// the sender object and the current state of calibration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonClicked(object sender, EventArgs e)
        {
            #region apply
            // Apply-button branch. Depending on the state this button shows Apply, Retry or Next,
            // so each case below is one of those roles. Cases that only break are states whose
            // state function shows this button disabled or hidden.
            if (sender == ApplyButton)
            {
                //Check the current calibration state 
                //This is done to have a clear state management

                switch (globalDataProvider.globalData.CurrentCalibrationState)
                {

                    // Here the button shows Retry (see CalibrationDisabledState). Clicking it
                    // moves to the screen-load state, whose state function hides the button again.
                    case CalibrationStates.CalibrationDisabledState:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithCalibrationScreenLoad;
                        break;

                    // Writes the changed scale parameters through the initiator panel. The button
                    // is disabled at once, so a second click cannot write again before the state
                    // function runs. The new no-calibration state then keeps Apply visible but
                    // disabled.
                    case CalibrationStates.InitialStateWithScaleparameterChanged:

                        globalDataProvider.globalData.Initiator.WriteParameters();

                        (sender as Button).Enabled = false;
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithNoCalibrationSelection;
                        break;



                    // A changed sensitivity is written, and the state advances to the one whose
                    // function enables Start and disables Apply.
                    case CalibrationStates.TheoriticalCalibrationWithSensitivityChanged:
                        globalDataProvider.globalData.Initiator.WriteParameters();
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.TheoriticalCalibrationWithApplyClicked;
                        break;

                    case CalibrationStates.InitialStateWithTheoriticalCalibrationSelection:
                        break;

                    case CalibrationStates.TheoriticalCalibrationWithApplyClicked:
                        break;

                    case CalibrationStates.TheoriticalCalibrationWithStartClicked:
                        break;

                    // For span adjustment, Apply writes parameters both after a load change and
                    // straight from selection. The state function of
                    // SpanAdjustmentWithApplyClicked then enables Start.
                    case CalibrationStates.SpanAdjustmentWithCalibLoad1Changed:
                        globalDataProvider.globalData.Initiator.WriteParameters();
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.SpanAdjustmentWithApplyClicked;
                        break;

                    case CalibrationStates.InitialStateWithSpanAdjustmentSelection:
                        globalDataProvider.globalData.Initiator.WriteParameters();
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.SpanAdjustmentWithApplyClicked;
                        break;

                    case CalibrationStates.SpanAdjustmentWithApplyClicked:
                        break;

                    // In these two states the state functions show this button as Next, disabled,
                    // so a click here has no effect.
                    case CalibrationStates.SpanAdjustmentWithNextClicked:
                        break;

                    // Here the button is Next, enabled. The new state's function calls
                    // WriteParameters, which routes through SendSpanAdjustmentCommand to send the
                    // span adjustment command.
                    case CalibrationStates.SpanAdjustmentWithStartClicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.SpanAdjustmentWithNextClicked;
                        break;

                    case CalibrationStates.SpanAdjustmentWithSaveClicked:
                        break;



                    // As with span adjustment, selection and a value change both write parameters
                    // and move to ApplyClicked, whose state function enables Start.
                    case CalibrationStates.InitialStateWithPhysicalCalibrationSelection:
                        globalDataProvider.globalData.Initiator.WriteParameters();
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithApplyClicked;
                        break;

                    case CalibrationStates.PhysicalCalibrationWithValueChanged:
                        globalDataProvider.globalData.Initiator.WriteParameters();
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithApplyClicked;
                        break;

                    case CalibrationStates.PhysicalCalibrationWithApplyClicked:
                        break;

                    // The Next button steps through StartClicked, Next1, Next2, Next3 and Next4.
                    // Through WriteParameters, each new state sends the next acquisition: zero,
                    // then segment 1, 2 and 3. With one selected segment, the Next2 state disables
                    // Next, so Next3 is never reached.
                    case CalibrationStates.PhysicalCalibrationWithStartClicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithNext1Clicked;
                        break;

                    case CalibrationStates.PhysicalCalibrationWithNext1Clicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithNext2Clicked;
                        break;

                    case CalibrationStates.PhysicalCalibrationWithNext2Clicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithNext3Clicked;
                        break;

                    case CalibrationStates.PhysicalCalibrationWithNext3Clicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithNext4Clicked;
                        break;

                    // After segment 3 the Next4 state function disables Next and shows Save
                    // instead, so nothing follows from this button.
                    case CalibrationStates.PhysicalCalibrationWithNext4Clicked:
                        break;

                    case CalibrationStates.PhysicalCalibrationWithSaveClicked:
                        break;



                    // Writes the zero adjustment parameters and disables Apply. The state is
                    // assigned the value it already holds, so the flow continues only through the
                    // Start button.
                    case CalibrationStates.InitialStateWithZeroAdjustmentSelection:


                        globalDataProvider.globalData.Initiator.WriteParameters();

                        (sender as Button).Enabled = false;
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithZeroAdjustmentSelection;
                        break;

                    // Next in zero adjustment. The new state's function sends the zero adjustment
                    // command through WriteParameters.
                    case CalibrationStates.ZeroAdjustmentWithStartClicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.ZeroAdjustmentWithNextClicked;
                        break;



                }
            }
            #endregion
            #region start
            else if (sender == StartButton)
            {
                // Start-button branch. Depending on the state this button shows Start, Save Memory
                // or Restart. Where both Save and Restart are possible in one state, the button
                // text decides.
                switch (globalDataProvider.globalData.CurrentCalibrationState)
                {
                    case CalibrationStates.TheoriticalCalibrationWithStartClicked:
                        break;

                    case CalibrationStates.TheoriticalCalibrationWithApplyClicked:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.TheoriticalCalibrationWithStartClicked;

                        break;

                    case CalibrationStates.InitialStateWithSpanAdjustmentSelection:
                        break;

                    // Span adjustment begins with a cancel command, not a span command. Its
                    // result, under SendingSpanAdjustmentStartCommand, moves to
                    // SpanAdjustmentWithStartClicked on success or shows an error dialog. The
                    // commandState must be set before SendCommand, or the result would be routed
                    // as another command.
                    case CalibrationStates.SpanAdjustmentWithApplyClicked:
                        globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, "Initializing Span Adjustment ...");

                        commandState = CommandState.SendingSpanAdjustmentStartCommand;
                        SendCommand(CommandEnumeration.CancelCommand);
                        break;

                    case CalibrationStates.SpanAdjustmentWithCalibLoad1Changed:

                        break;

                    case CalibrationStates.SpanAdjustmentWithStartClicked:

                        break;

                    case CalibrationStates.SpanAdjustmentWithNextClicked:
                        // In this state the state function shows Save, but a failed span command
                        // relabels the button Restart (see GetCommandExecutionResult). Restart
                        // repeats the cancel-then-start sequence.
                        if ((sender as Button).Text == Resources.ParentCalibrationControl_Button1ClickHandler_Restart)
                        {
                            globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, "Initializing Span Adjustment ...");

                            commandState = CommandState.SendingSpanAdjustmentStartCommand;
                            SendCommand(CommandEnumeration.CancelCommand);
                        }
                        else
                        {
                            // The SaveClicked state function writes nothing itself, so the store
                            // command is sent here. The state is set first because
                            // SendSingleCommand switches on it to choose the store case.
                            globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.SpanAdjustmentWithSaveClicked;
                            SendSingleCommand();
                        }
                        break;

                    // After a save the button shows Restart. The operator messages are cleared and
                    // the span sequence starts again with the cancel command.
                    case CalibrationStates.SpanAdjustmentWithSaveClicked:
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>());
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, "Initializing Span Adjustment ...");

                        commandState = CommandState.SendingSpanAdjustmentStartCommand;
                        SendCommand(CommandEnumeration.CancelCommand);
                        break;


                    case CalibrationStates.InitialStateWithPhysicalCalibrationSelection:
                        break;

                    // Sends the start command for physical calibration and shows the start message
                    // on both panels. On success the result moves to
                    // PhysicalCalibrationWithStartClicked; on failure it returns to
                    // PhysicalCalibrationWithApplyClicked after a dialog.
                    case CalibrationStates.PhysicalCalibrationWithApplyClicked:
                        commandState = CommandState.SendingStartPhysicalCalibrationCommand;
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                        globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                        SendCommand(CommandEnumeration.StartPhysicalCalibrationCommand);
                        break;

                    // Moving to ApplyClicked reruns that state's function, which enables Start and
                    // disables Apply.
                    case CalibrationStates.PhysicalCalibrationWithValueChanged:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithApplyClicked;
                        break;

                    case CalibrationStates.PhysicalCalibrationWithStartClicked:
                        break;

                    // In Next1 the state function labels this button Restart. In Next2 it shows
                    // Save only when one segment is selected, and in Next3 only when two are
                    // selected. A failed acquisition also relabels it Restart. Otherwise Save
                    // moves to PhysicalCalibrationWithSaveClicked, whose state function sends the
                    // store command through WriteParameters.
                    case CalibrationStates.PhysicalCalibrationWithNext1Clicked:
                    case CalibrationStates.PhysicalCalibrationWithNext2Clicked:
                    case CalibrationStates.PhysicalCalibrationWithNext3Clicked:
                        if ((sender as Button).Text == Resources.ParentCalibrationControl_Button1ClickHandler_Restart)
                        {
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>());
                            commandState = CommandState.SendingStartPhysicalCalibrationCommand;
                            globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                            globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                            SendCommand(CommandEnumeration.StartPhysicalCalibrationCommand);
                        }
                        else
                        {
                            globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithSaveClicked;
                        }
                        break;

                    // Same as the cases above, but in Next4 the state function always shows Save,
                    // so Restart appears only after a failed segment 3 acquisition.
                    case CalibrationStates.PhysicalCalibrationWithNext4Clicked:
                        if ((sender as Button).Text == Resources.ParentCalibrationControl_Button1ClickHandler_Restart)
                        {
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>());
                            commandState = CommandState.SendingStartPhysicalCalibrationCommand;
                            globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                            globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                            SendCommand(CommandEnumeration.StartPhysicalCalibrationCommand);
                        }
                        else
                        {
                            globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithSaveClicked;
                        }
                        break;

                    // After a save the button shows Restart. The messages are cleared and the
                    // physical start command is sent again.
                    case CalibrationStates.PhysicalCalibrationWithSaveClicked:
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>());

                        commandState = CommandState.SendingStartPhysicalCalibrationCommand;
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                        globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.Phy_calib_Start_Msg);
                        SendCommand(CommandEnumeration.StartPhysicalCalibrationCommand);
                        break;

                    // Zero adjustment needs no Apply step. Start moves straight to
                    // ZeroAdjustmentWithStartClicked, whose state function shows Next; no command
                    // is sent before Next is clicked.
                    case CalibrationStates.InitialStateWithZeroAdjustmentSelection:
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.ZeroAdjustmentWithStartClicked;
                        break;

                    // Restart returns to the start step. Otherwise the state is set to
                    // ZeroAdjustmentWithSaveClicked, whose state function sends the store
                    // command.
                    case CalibrationStates.ZeroAdjustmentWithNextClicked:
                        if (StartButton.Text == Resources.ParentCalibrationControl_Button1ClickHandler_Restart)
                            globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.ZeroAdjustmentWithStartClicked;
                        else
                        {
                            globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.ZeroAdjustmentWithSaveClicked;
                        }
                        break;
                    // The ZeroAdjustmentWithSaveClicked state function labels this button Restart,
                    // so the first branch is the usual one. If the text differs, the button is
                    // relabelled Restart and enabled, and the state is left unchanged.
                    case CalibrationStates.ZeroAdjustmentWithSaveClicked:
                        {
                            if (StartButton.Text == Resources.ParentCalibrationControl_Button1ClickHandler_Restart)
                                globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.ZeroAdjustmentWithStartClicked;
                            else
                                ChangeRestartButtonState(true, true);
                            break;
                        }
                }
            }
            #endregion
            else if (sender == HomeButton)
            {
                // Home clears the operator messages and sends a cancel command. The state is set
                // to no-calibration right away, without waiting for the result. A successful
                // cancel result later sets the same state again; a failed one leaves it as set
                // here.
                globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>());
                commandState = CommandState.sendingCancelCommand;
                globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Cancel_Cmd_Msg);
                globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.Cancel_Cmd_Msg);
                SendCommand(CommandEnumeration.CancelCommand);
                globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithNoCalibrationSelection;

            }
            else if (sender == cancelButton)
            {
                // Cancel is visible only while Home is hidden, that is before a calibration runs.
                // It closes the whole custom screen.
                globalDataProvider.globalData.MainScreen.UserFunction.CloseCustomScreen();
            }
            else if (sender == transferButton)
            {
                // The manual transfer uses the same Yes/No confirmation that follows each
                // successful store.
                InitiateTransferToFDRCommand();
            }
        }

        /// <summary>
        /// This is to change the state of the buttons
        /// </summary>
        internal void ChangeState()
        {
            // Maps the current state to the function that sets the buttons for it. A state with no
            // case here changes nothing. Some of these functions also start device commands
            // through WriteParameters, so running ChangeState can send a command, not only redraw
            // the buttons.
            switch (globalDataProvider.globalData.CurrentCalibrationState)
            {
                case CalibrationStates.CalibrationDisabledState:
                    CalibrationDisabledState();
                    break;

                case CalibrationStates.InitialStateWithCalibrationScreenLoad:
                    InitialStateWithCalibrationScreenLoad();
                    break;
                case CalibrationStates.InitialStateWithNoCalibrationSelection:
                    InitializeStateWithNoCalibration();
                    break;
                case CalibrationStates.InitialStateWithScaleparameterChanged:
                    InitialStateWithScaleparameterChanged();
                    break;
                case CalibrationStates.InitialStateWithTheoriticalCalibrationSelection:
                    InitialStateWithTheoriticalCalibrationSelection();
                    break;
                case CalibrationStates.TheoriticalCalibrationWithSensitivityChanged:
                    TheoriticalCalibrationWithSensitivityChanged();
                    break;
                case CalibrationStates.TheoriticalCalibrationWithApplyClicked:
                    TheoriticalCalibrationWithApplyClicked();
                    break;
                case CalibrationStates.TheoriticalCalibrationWithStartClicked:
                    TheoriticalCalibrationWithStartClicked();
                    break;
                case CalibrationStates.InitialStateWithSpanAdjustmentSelection:
                    InitialStateWithSpanAdjustmentSelection();
                    break;
                case CalibrationStates.SpanAdjustmentWithCalibLoad1Changed:
                    SpanAdjustmentWithCalibLoad1Changed();
                    break;

                case CalibrationStates.SpanAdjustmentWithApplyClicked:
                    SpanAdjustmentWithApplyClicked();
                    break;
                case CalibrationStates.SpanAdjustmentWithNextClicked:
                    SpanAdjustmentWithNextClicked();
                    break;
                case CalibrationStates.SpanAdjustmentWithStartClicked:
                    SpanAdjustmentWithStartClicked();
                    break;

                case CalibrationStates.SpanAdjustmentWithSaveClicked:
                    SpanAdjustmentWithSaveClicked();
                    break;
                case CalibrationStates.InitialStateWithPhysicalCalibrationSelection:
                    InitialStateWithPhysicalCalibrationSelection();
                    break;
                case CalibrationStates.PhysicalCalibrationWithValueChanged:
                    PhysicalCalibrationWithValueChanged();
                    break;
                case CalibrationStates.PhysicalCalibrationWithApplyClicked:
                    PhysicalCalibrationWithApplyClicked();
                    break;
                case CalibrationStates.PhysicalCalibrationWithStartClicked:
                    PhysicalCalibrationWithStartClicked();
                    break;
                case CalibrationStates.PhysicalCalibrationWithNext1Clicked:
                    PhysicalCalibrationWithNext1Clicked();
                    break;
                case CalibrationStates.PhysicalCalibrationWithNext2Clicked:
                    PhysicalCalibrationWithNext2Clicked();
                    break;
                case CalibrationStates.PhysicalCalibrationWithNext3Clicked:
                    PhysicalCalibrationWithNext3Clicked();
                    break;
                case CalibrationStates.PhysicalCalibrationWithNext4Clicked:
                    PhysicalCalibrationWithNext4Clicked();
                    break;
                case CalibrationStates.PhysicalCalibrationWithSaveClicked:
                    PhysicalCalibrationWithSaveClicked();
                    break;
                case CalibrationStates.InitialStateWithZeroAdjustmentSelection:
                    InitialStateWithZeroAdjustmentSelection();
                    break;
                case CalibrationStates.ZeroAdjustmentWithStartClicked:
                    ZeroAdjustmentWithStartClicked();
                    break;
                case CalibrationStates.ZeroAdjustmentWithNextClicked:
                    ZeroAdjustmentWithNextClicked();
                    break;
                case CalibrationStates.ZeroAdjustmentWithSaveClicked:
                    ZeroAdjustmentWithSaveClicked();
                    break;

            }
        }


        #region State Functions
        /// <summary>
        /// Initial state with calibration screen load
        /// </summary>
        private void InitialStateWithCalibrationScreenLoad()
        {
            //retry button
            ChangeRetryButtonState(false, true);
            // At screen load only Cancel (shown because Home is hidden) and Transfer are offered.
            // Apply and Start stay as they were, apart from Apply, which is hidden.
            ChangeHomeButtonState(false, false);
            ChangeSaveButtonState(false, false);
            ChangeTransferButtonState(true, true);
            pictureBox.Visible = false;
        }


        /// <summary>
        /// As the screen-load state, but with Retry shown. It is entered when the legal sealing switch
        /// reports active in UpdateCommonParameters.
        /// </summary>
        private void CalibrationDisabledState()
        {
            //retry button
            ChangeRetryButtonState(true, true);
            //cancel button
            ChangeHomeButtonState(false, false);
            ChangeSaveButtonState(false, false);
            ChangeTransferButtonState(true, true);
            pictureBox.Visible = false;
        }

        /// <summary>
        /// Puts the shared Apply button into its Retry role. When isVisible is false the button is
        /// only hidden, and its enabled flag and text are left as they are.
        /// </summary>
        internal void ChangeRetryButtonState(bool isVisible, bool isEnabled)
        {
            if (isVisible)
            {
                ApplyButton.Visible = true;
                ApplyButton.Enabled = isEnabled;
                ApplyButton.Text = Resources.ParentCalibrationControl_ParentCalibrationControl_Retry;
            }
            else
                ApplyButton.Visible = false;
        }

        /// <summary>
        /// Initialze the state with starting of the calibration
        /// </summary>
        public void InitializeStateWithNoCalibration()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            // Apply stays visible but disabled until a parameter change moves the state to one
            // that enables it.
            ChangeApplyButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(true, true);
            // Hides the progress strip, so a state reached after a finished command shows no
            // animation.
            ChangeProgressUpdateState(false);
        }

        /// <summary>
        /// Initial state with scale parameter changed
        /// </summary>
        public void InitialStateWithScaleparameterChanged()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            // The only difference from the no-calibration state is that Apply is enabled, so the
            // changed scale parameters can be written.
            ChangeApplyButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(true, true);
            ChangeProgressUpdateState(false);
        }

        /// <summary>
        /// Initial state with theoritical calibration selection
        /// </summary>
        public void InitialStateWithTheoriticalCalibrationSelection()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            ChangeApplyButtonState(true, false);
            // Transfer Button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Theoritical calibration with sensivity changed
        /// </summary>
        public void TheoriticalCalibrationWithSensitivityChanged()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            // Apply is enabled so the new sensitivity can be written. Start stays disabled until
            // that write moves the state on.
            ChangeApplyButtonState(true, true);
            // Transfer Button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Theoritical calibration with apply clicked
        /// </summary>
        public void TheoriticalCalibrationWithApplyClicked()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, true);
            // After Apply, only Start is available. Its click sets
            // TheoriticalCalibrationWithStartClicked, whose function below sends the command.
            ChangeApplyButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Theoritical calibration with start clicked
        /// </summary>
        public void TheoriticalCalibrationWithStartClicked()
        {

            // Home Button
            ChangeHomeButtonState(false, true);
            //Start Button
            ChangeStartButtonState(true, false);
            // Both buttons are disabled while the theoretical command runs. Home is shown but
            // disabled, so the operator cannot cancel partway.
            ChangeApplyButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(true, true);

            // In this state WriteParameters calls PerformTheoriticalCalibration, which sends
            // either the scaling or the zero command depending on the sensor-sensitivity check
            // box.
            WriteParameters();

        }

        /// <summary>
        /// Initial state with span adjustment selection
        /// </summary>
        public void InitialStateWithSpanAdjustmentSelection()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            // Unlike theoretical calibration, Apply is enabled at selection, so span parameters
            // can be written without first changing a value.
            ChangeApplyButtonState(true, true);

            // Transfer button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Span adjustment with calibration load1 changed
        /// </summary>
        public void SpanAdjustmentWithCalibLoad1Changed()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            ChangeApplyButtonState(true, true);
            // Transfer Button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Span adjustment with apply clicked
        /// </summary>
        public void SpanAdjustmentWithApplyClicked()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, true);
            // Start is enabled here. Its click sends the cancel command that begins the span
            // sequence.
            ChangeApplyButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Span adjustment with next clicked
        /// </summary>
        public void SpanAdjustmentWithNextClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeSaveButtonState(true, true);
            // Start shows Save Memory and Next is disabled while the span command runs. Transfer
            // is hidden because a calibration is in progress.
            ChangeNextButtonState(true, false);
            ChangeTransferButtonState(false, false);
            // In this state WriteParameters sends the span adjustment command, and its result is
            // handled under SendingSpanAdjustmentCommand.
            WriteParameters();

        }

        /// <summary>
        /// Span adjustment with start clicked
        /// </summary>
        public void SpanAdjustmentWithStartClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeRestartButtonState(false, true);
            // Start is hidden, not shown as Restart, because the isVisible argument is false. Next
            // is enabled so the operator can launch the span command after placing the load.
            ChangeNextButtonState(true, true);
            ChangeTransferButtonState(false, false);
            // The load value is formatted with the invariant culture, so its decimal separator is
            // a period whatever the operator's locale.
            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
            {
                globalDataProvider.globalData.CalibrationMessage.GetSpanAdjustmentStartMesage(globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture)),
            });
            // Clears the result text from any earlier run before the new span command.
            globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult("",true);

        }

        /// <summary>
        /// After the store command is sent, Start shows Restart and Next is visible but disabled,
        /// so the only ways out are Restart and Home.
        /// </summary>
        public void SpanAdjustmentWithSaveClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeRestartButtonState(true, true);
            ChangeNextButtonState(true, false);
            ChangeTransferButtonState(false, false);
        }

        /// <summary>
        /// Initial state with physical calibration selection
        /// </summary>
        public void InitialStateWithPhysicalCalibrationSelection()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            // Apply is enabled at selection, so physical calibration parameters can be written
            // straight away.
            ChangeApplyButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(true, true);

        }

        /// <summary>
        /// Physical calibration with value changed
        /// </summary>
        public void PhysicalCalibrationWithValueChanged()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, false);
            ChangeApplyButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(true, true);
        }

        /// <summary>
        /// Physical calibration with apply clicked           
        /// </summary>
        public void PhysicalCalibrationWithApplyClicked()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, true);

            // Start is enabled for launching the physical start command, and Apply is disabled
            // because the parameters were just written.
            ChangeApplyButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(true, true);
            // WriteParameters falls to SendSingleCommand, which has no case for this state, so no
            // command is sent from here.
            WriteParameters();
        }

        /// <summary>
        /// Physical calibration with start clicked
        /// </summary>
        public void PhysicalCalibrationWithStartClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeRestartButtonState(true, false);
            // The start command has succeeded. Restart is shown but disabled and Next is enabled,
            // so the next click launches zero acquisition.
            ChangeNextButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(false, false);

        }

        /// <summary>
        /// Physical calibration with next1 clicked
        /// </summary>
        public void PhysicalCalibrationWithNext1Clicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeRestartButtonState(true, true);
            // Restart becomes enabled from here on.
            ChangeNextButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // In this state SendSingleCommand sends the zero acquisition command and shows the
            // instruction to check that the load cell is empty.
            WriteParameters();

        }

        /// <summary>
        /// Physical calibration with next2 clicked
        /// </summary>
        public void PhysicalCalibrationWithNext2Clicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            // Transfer Button
            ChangeTransferButtonState(false, false);
            // The segment count comes back as a string and is compared with "1". For example, with
            // one segment selected, segment 1 is the last acquisition, so Start turns into Save
            // and Next is disabled. With two or three segments, Restart and Next stay available.
            if (globalDataProvider.globalData.Initiator.GetNumberOfSelectedSegments() == "1")
            {
                ChangeSaveButtonState(true, true);
                ChangeNextButtonState(true, false);
            }
            else
            {
                //Start Button
                ChangeRestartButtonState(true, true);
                ChangeNextButtonState(true, true);
            }
            // Sends the segment 1 acquisition command, whose result is handled under
            // SendingPhyCalibSegment1AcqCommand.
            WriteParameters();

        }

        /// <summary>
        /// Physical calibration with next3 clicked
        /// </summary>
        public void PhysicalCalibrationWithNext3Clicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // Same test one step later: with "2" segments, segment 2 is the last acquisition, so
            // Save replaces Restart and Next is disabled.
            if (globalDataProvider.globalData.Initiator.GetNumberOfSelectedSegments() == "2")
            {
                ChangeSaveButtonState(true, true);
                ChangeNextButtonState(true, false);
            }
            else
            {
                //Start Button
                ChangeRestartButtonState(true, true);
                ChangeNextButtonState(true, true);
            }
            // Sends the segment 2 acquisition command.
            WriteParameters();

        }

        /// <summary>
        /// Physical calibration with next4 clicked
        /// </summary>
        public void PhysicalCalibrationWithNext4Clicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeSaveButtonState(true, true);
            // Segment 3 is the highest step, so this state always offers Save and disables Next.
            ChangeNextButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // Sends the segment 3 acquisition command.
            WriteParameters();

        }

        /// <summary>
        /// Physical calibration with save clicked
        /// </summary>
        public void PhysicalCalibrationWithSaveClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeRestartButtonState(true, true);
            // After the save is requested, Start shows Restart and Next is disabled, so the
            // operator can start over or go Home.
            ChangeNextButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // Sends the store calibration command; its outcome is reported under
            // SendingPhyCalibSaveCommand.
            WriteParameters();

        }

        /// <summary>
        /// Initial state with zero adjustment selection
        /// </summary>
        public void InitialStateWithZeroAdjustmentSelection()
        {
            // Home Button
            ChangeHomeButtonState(false, false);
            //Start Button
            ChangeStartButtonState(true, true);
            // Start is enabled immediately, because zero adjustment has no required Apply step.
            ChangeApplyButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(true, true);

        }

        /// <summary>
        /// Zero adjustment with start clicked
        /// </summary>
        public void ZeroAdjustmentWithStartClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeStartButtonState(false, true);
            // Start is hidden and Next is enabled. Next moves to ZeroAdjustmentWithNextClicked,
            // which sends the zero adjustment command.
            ChangeNextButtonState(true, true);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // SendSingleCommand has no case for this state, so nothing is sent here.
            SendSingleCommand();

        }

        /// <summary>
        /// Zero adjustment with next clicked
        /// </summary>
        public void ZeroAdjustmentWithNextClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeSaveButtonState(true, true);
            // Start shows Save Memory and Next is disabled while the zero adjustment command runs.
            ChangeNextButtonState(true, false);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // Sends the zero adjustment command through SendSingleCommand's
            // ZeroAdjustmentWithNextClicked case.
            WriteParameters();

        }

        /// <summary>
        /// Zero adjustment with save clicked
        /// </summary>
        public void ZeroAdjustmentWithSaveClicked()
        {
            // Home Button
            ChangeHomeButtonState(true, true);
            //Start Button
            ChangeRestartButtonState(true, true);
            // Next is hidden; the isEnabled argument has no effect when isVisible is false.
            ChangeNextButtonState(false, true);
            // Transfer button
            ChangeTransferButtonState(false, false);
            // Sends the store calibration command, reported under
            // SendingZeroAdjustmentSaveCommand.
            WriteParameters();

        }
        #endregion

        /// <summary>
        /// This is to write parameters to the device
        /// </summary>
        internal void WriteParameters()
        {
            // Chooses how to write for the current state. Theoretical start and span next have
            // their own paths; every other state goes to SendSingleCommand, which acts only on the
            // states it lists.
            switch (globalDataProvider.globalData.CurrentCalibrationState)
            {
                case CalibrationStates.TheoriticalCalibrationWithStartClicked:
                    PerformTheoriticalCalibration();
                    break;

                case CalibrationStates.SpanAdjustmentWithNextClicked:

                    SendSpanAdjustmentCommand();
                    break;

                default:
                    SendSingleCommand();
                    break;
            }
        }

        private void SendSpanAdjustmentCommand()
        {
            SendSingleCommand();
        }

        private void SendSingleCommand()
        {
            // Looked up once per call. If it is missing, the span, store, zero-acquisition and
            // save cases skip the whole step. The segment and zero-adjustment cases still update
            // the messages and send their command, and only skip writing the command code into the
            // parameter.
            IParameter commandIdParameter = globalDataProvider.globalData.Collection.GetParameterFromID(Resources.CommandParameterID);

            switch (globalDataProvider.globalData.CurrentCalibrationState)
            {
                case CalibrationStates.SpanAdjustmentWithNextClicked:
                    if (commandIdParameter != null)
                    {
                        // Unlike the other cases, the command parameter value is not set here.
                        // Only the enum is passed to SendCommand.
                        commandState = CommandState.SendingSpanAdjustmentCommand;
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Span_Adjustment_Progress_Msg);
                        SendCommand(CommandEnumeration.SpanAdjustmentCommand);
                    }
                    break;

                case CalibrationStates.SpanAdjustmentWithSaveClicked:
                    if (commandIdParameter != null)
                    {
                        commandState = CommandState.SendingSpanAdjustmentStoreCalibrationCommand;
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___);
                        // The store command's code is written into the command parameter before
                        // the command is sent. CommandDataProvider turns the enum into the value
                        // the parameter carries.
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.StoreCalibrationCommand);
                        SendCommand(CommandEnumeration.StoreCalibrationCommand);
                    }
                    break;

                // The physical start command was already sent by ButtonClicked, and the next step
                // waits for Next, so this state sends nothing.
                case CalibrationStates.PhysicalCalibrationWithStartClicked:
                    break;

                case CalibrationStates.PhysicalCalibrationWithNext1Clicked:
                    if (commandIdParameter != null)
                    {
                        commandState = CommandState.SendingPhysicalCalibrationZeroAcquisitionCommand;
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.CalibrationZeroAcquisitionCommand);
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_Zero_Acquisition_In_Progress);

                        // The operator panel shows a growing checklist. Each step repeats the
                        // earlier lines with an OK suffix and adds its own prompt.
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                           Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                           Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_
                        });
                        SendCommand(CommandEnumeration.CalibrationZeroAcquisitionCommand);
                    }
                    break;

                case CalibrationStates.PhysicalCalibrationWithNext2Clicked:
                    if (commandIdParameter != null)
                    {
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.Segment1AcquisitionCommand);
                    }

                    // Segment 1 checklist: the zero line with OK, the prompt to place load 1, and
                    // the in-progress line, four lines in all.
                    globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                    {
                        Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                        Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                        Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                        Resources.segment_1_acquisition_in_progress
                    });

                    // Set before SendCommand, so the result is handled by the segment 1 case.
                    commandState = CommandState.SendingPhyCalibSegment1AcqCommand;
                    globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_S1_Acquisition_In_Progress);
                    SendCommand(CommandEnumeration.Segment1AcquisitionCommand);

                    break;

                case CalibrationStates.PhysicalCalibrationWithNext3Clicked:
                    if (commandIdParameter != null)
                    {
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.Segment2AcquisitionCommand);
                    }

                    // Segment 2 checklist, six lines: the four segment 1 lines with segment 1 now
                    // marked OK, the prompt to place load 2, and the segment 2 in-progress line.
                    globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                    {
                        Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                        Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                        Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                        Resources.segment_1_acquisition_in_progress + Resources.OK,
                        Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                        Resources.segmen_2_in_progress
                    });

                    commandState = CommandState.SendingPhyCalibSegment2AcqCommand;
                    globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_S2_Acquisition_In_Progress);
                    SendCommand(CommandEnumeration.Segment2AcquisitionCommand);
                    break;

                case CalibrationStates.PhysicalCalibrationWithNext4Clicked:
                    if (commandIdParameter != null)
                    {
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.Segment3AcquisitionCommand);
                    }

                    // Segment 3 checklist, eight lines, built the same way with load 3 added.
                    globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                    {
                        Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                        Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                        Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                        Resources.segment_1_acquisition_in_progress + Resources.OK,
                        Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                        Resources.segmen_2_in_progress + Resources.OK,
                        Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad3.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_3_start,
                        Resources.segmen_3_in_progress
                    });

                    commandState = CommandState.SendingPhyCalibSegment3AcqCommand;
                    globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Phy_S3_Acquisition_In_Progress);
                    SendCommand(CommandEnumeration.Segment3AcquisitionCommand);

                    break;

                case CalibrationStates.PhysicalCalibrationWithSaveClicked:

                    if (commandIdParameter != null)
                    {
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.StoreCalibrationCommand);
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___);
                        commandState = CommandState.SendingPhyCalibSaveCommand;
                        SendCommand(CommandEnumeration.StoreCalibrationCommand);
                    }
                    break;

                // Zero adjustment shows the same two instruction lines as physical zero
                // acquisition.
                case CalibrationStates.ZeroAdjustmentWithNextClicked:
                    if (commandIdParameter != null)
                    {
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.ZeroAdjustmentCommand);
                    }

                    globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                    {
                        Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                        Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_
                    });

                    commandState = CommandState.SendingZeroAdjustmentCommand;
                    globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.Zero_Adjust_In_Progress);
                    SendCommand(CommandEnumeration.ZeroAdjustmentCommand);

                    break;

                case CalibrationStates.ZeroAdjustmentWithSaveClicked:

                    if (commandIdParameter != null)
                    {
                        commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.StoreCalibrationCommand);
                        globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(true, Resources.CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___);
                        commandState = CommandState.SendingZeroAdjustmentSaveCommand;
                        SendCommand(CommandEnumeration.StoreCalibrationCommand);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the result of the command sent to the device according to the current command state
        /// </summary>
        internal void GetCommandExecutionResult(Boolean isSuccesful)
        {
            // Handles the outcome of every command sent here, according to commandState. Each
            // branch either chains the next step (a store command or a factory-measurement read)
            // or reports and returns commandState to NoCommandInProgress.
            switch (commandState)
            {
                // Outcome of the cancel command sent before span adjustment. On failure the state
                // does not change, so the same Start press can be tried again. commandState is
                // left as it was in this branch.
                case CommandState.SendingSpanAdjustmentStartCommand:
                    ClearProgressBar();
                    if (isSuccesful)
                    {
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.SpanAdjustmentWithStartClicked;
                    }
                    else
                    {
                        int RBack = 0;
                        // An information dialog with only an OK button. The returned button code
                        // is not inspected.
                        globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, "Span Adjustment", "Error in canceling the previous command", PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                    }
                    break;

                // Shared by the theoretical scaling and zero commands. On success, the store
                // command code is written and commandState is switched before
                // SendStoreCalibrationCommand, so the next result is taken as the store outcome.
                // On failure a dialog reports it and the sequence ends.
                case CommandState.SendingTheoriticalScalingCommand:
                    {
                        if (isSuccesful)
                        {
                            // This lookup is not null-checked. PerformTheoriticalCalibration sent
                            // the command only after finding the same parameter.
                            IParameter commandIdParameter = globalDataProvider.globalData.Collection.GetParameterFromID(Resources.CommandParameterID);
                            commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.StoreCalibrationCommand);
                            commandState = CommandState.SendingTheoriticalStoreCalibrationCommand;
                            ClearProgressBar();
                            SendStoreCalibrationCommand();
                        }
                        else
                        {
                            ClearProgressBar();

                            int RBack = 0;
                            commandState = CommandState.NoCommandInProgress;
                            globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Theoritical_Calibration_Result, Resources.Msg_Theoritical_Calibration_Fail, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);

                        }
                        break;
                    }

                // The store outcome ends the theoretical sequence. On success the operator is also
                // offered the transfer to the server.
                case CommandState.SendingTheoriticalStoreCalibrationCommand:
                    {
                        commandState = CommandState.NoCommandInProgress;

                        ClearProgressBar();
                        
                        if (isSuccesful)
                        {
                            int RBack=0;

                            globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Theoritical_Calibration_Result, Resources.Msg_Theoritical_Calibration_Success, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                            InitiateTransferToFDRCommand();
                            break;
                        }

                        {
                            int RBack=0;
                            globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Theoritical_Calibration_Result, Resources.Msg_Theoritical_Calibration_Fail, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                            break;
                        }
                    }

                // A successful span command is followed by a factory-measurement read. The
                // progress message stays up until GetReadResult clears it. On failure the
                // checklist shows the error line, the result shows failure and Start becomes
                // Restart.
                case CommandState.SendingSpanAdjustmentCommand:
                    {
                        if (isSuccesful)
                        {
                            commandState = CommandState.ReadingFactMeasurementWithSpanAdjustment;

                            ReadFactoryMeasurement();
                        }
                        else
                        {
                            ClearProgressBar();
                            commandState = CommandState.NoCommandInProgress;
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                            {
                                
                                globalDataProvider.globalData.CalibrationMessage.GetSpanAdjustmentStartMesage(globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture)),
                                globalDataProvider.globalData.CalibrationMessage.GetSpanAdjustmentSegment1ErrorMesage()
                            });

                            globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Fail, false);
                            ChangeRestartButtonState(true, true);
                        }
                    }
                    break;

                // Final step of span adjustment: report through a dialog and, on success, offer
                // the transfer.
                case CommandState.SendingSpanAdjustmentStoreCalibrationCommand:
                    {
                        ClearProgressBar();
                        commandState = CommandState.NoCommandInProgress;


                        if (isSuccesful)
                        {
                            int RBack=0;
                            globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Span_Adjustment_Result, Resources.Msg_Span_Adjustment_Success, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                            InitiateTransferToFDRCommand();
                        }
                        else
                        {
                            int RBack = 0;
                            globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Span_Adjustment_Result, Resources.Msg_Span_Adjustment_Fail, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                        }
                    }
                    break;



                // Outcome of the physical start command. Success moves to the state that enables
                // Next; failure shows a dialog and returns to ApplyClicked so Start can be pressed
                // again. commandState is reset in both cases.
                case CommandState.SendingStartPhysicalCalibrationCommand:
                    ClearProgressBar();
                    if (isSuccesful)
                    {
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithStartClicked;

                    }
                    else
                    {
                        int RBack = 0;
                        globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Physical_Calibration_Result, Resources.Msg_Physical_Calibration_Start_Fail, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.PhysicalCalibrationWithApplyClicked;
                    }
                    commandState = CommandState.NoCommandInProgress;

                    break;

                // On success, the checklist marks zero OK and asks for load 1, then the
                // measurement is read; the progress message is cleared only when the read result
                // arrives. On failure, Next is disabled and Start becomes Restart.
                case CommandState.SendingPhysicalCalibrationZeroAcquisitionCommand:

                    if (isSuccesful)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                        });

                        commandState = CommandState.ReadingFactMeasurementAfterPhyCalibZeroAdjustment;
                        ReadFactoryMeasurement();
                    }
                    else
                    {
                        ClearProgressBar();
                        commandState = CommandState.NoCommandInProgress;

                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.Error
                        });
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Fail, false);
                        ChangeNextButtonState(true, false);
                        ChangeRestartButtonState(true, true);
                    }
                    break;

                // The success checklist depends on the segment count. With "1" it ends at segment
                // 1 OK; otherwise it adds the prompt to place load 2. For example, with three
                // segments the operator sees five lines ending with the load 2 prompt.
                case CommandState.SendingPhyCalibSegment1AcqCommand:

                    if (isSuccesful)
                    {
                        if (globalDataProvider.globalData.Initiator.GetNumberOfSelectedSegments() == "1")
                        {
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                            {
                                Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                                Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                                Resources.segment_1_acquisition_in_progress + Resources.OK,
                            });
                        }
                        else
                        {
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                            {
                                Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                                Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                                Resources.segment_1_acquisition_in_progress + Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                            });
                        }

                        commandState = CommandState.ReadingFactMeasurementAfterPhyCalibSeg1;
                        ReadFactoryMeasurement();
                    }
                    else
                    {
                        ClearProgressBar();

                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                            Resources.segment_1_acquisition_in_progress + Resources.Error,
                        });

                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Fail, false);
                        ChangeNextButtonState(true, false);
                        ChangeRestartButtonState(true, true);
                        commandState = CommandState.NoCommandInProgress;
                    }
                    break;

                // With "2" segments the checklist ends at segment 2 OK; otherwise it adds the load
                // 3 prompt.
                case CommandState.SendingPhyCalibSegment2AcqCommand:

                    if (isSuccesful)
                    {
                        if (globalDataProvider.globalData.Initiator.GetNumberOfSelectedSegments() == "2")
                        {
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                            {
                                Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                                Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                                Resources.segment_1_acquisition_in_progress + Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                                Resources.segmen_2_in_progress + Resources.OK
                            });
                        }
                        else
                        {
                            globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                            {

                                Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                                Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                                Resources.segment_1_acquisition_in_progress + Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                                Resources.segmen_2_in_progress + Resources.OK,
                                Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad3.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_3_start,
                            });
                        }

                        commandState = CommandState.ReadingFactMeasurementAfterPhyCalibSeg2;
                        ReadFactoryMeasurement();
                    }

                    else
                    {
                        ClearProgressBar();

                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                            Resources.segment_1_acquisition_in_progress + Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                            Resources.segmen_2_in_progress + Resources.Error
                        });
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Fail, false);
                        ChangeNextButtonState(true, false);
                        ChangeRestartButtonState(true, true);
                        commandState = CommandState.NoCommandInProgress;
                    }
                    break;

                // Segment 3 is the last step in every case, so success shows the full checklist
                // ending with segment 3 OK.
                case CommandState.SendingPhyCalibSegment3AcqCommand:

                    if (isSuccesful)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                            Resources.segment_1_acquisition_in_progress+ Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                            Resources.segmen_2_in_progress + Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad3.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_3_start,
                            Resources.segmen_3_in_progress + Resources.OK
                        });

                        commandState = CommandState.ReadingFactMeasurementAfterPhyCalibSeg3;

                        ReadFactoryMeasurement();
                    }

                    else
                    {
                        ClearProgressBar();

                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture) + Resources.CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_,
                            Resources.segment_1_acquisition_in_progress + Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad2.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_2_start,
                            Resources.segmen_2_in_progress + Resources.OK,
                            Resources.Deposit_a_Load + globalDataProvider.globalData.Initiator.tbCalibLoad3.Value.ToString(CultureInfo.InvariantCulture) + Resources.segment_3_start,
                            Resources.segmen_3_in_progress + Resources.Error
                        });
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Fail, false);
                        ChangeNextButtonState(true, false);
                        ChangeRestartButtonState(true, true);
                        commandState = CommandState.NoCommandInProgress;
                    }
                    break;

                // Last step of physical calibration. The dialog reports the store outcome, and
                // success also offers the transfer.
                case CommandState.SendingPhyCalibSaveCommand:
                    ClearProgressBar();
                    



                    if (isSuccesful)
                    {
                        int RBack=0;

                        globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Physical_Calibration_Result, Resources.Msg_Physical_Calibration_Success, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                        InitiateTransferToFDRCommand();
                    }
                    else
                    {
                        int RBack = 0;
                        globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Physical_Calibration_Result, Resources.Msg_Physical_Calibration_Fail, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                    }
                    commandState = CommandState.NoCommandInProgress;
                    break;

                // The zero adjustment outcome follows the same pattern as physical zero
                // acquisition: a read on success, Restart on failure.
                case CommandState.SendingZeroAdjustmentCommand:

                    if (isSuccesful)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {

                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_+ " " +Resources.OK,
                        });

                        commandState = CommandState.ReadingFactMeasurementAfterZeroAdjustment;
                        ReadFactoryMeasurement();
                    }
                    else
                    {
                        ClearProgressBar();

                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {

                            Resources.CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition,
                            Resources.CalibrationProcedure_FullPhysicalCalibrationSequence_ + " " +Resources.Error
                        });

                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Fail, false);
                        ChangeNextButtonState(true, false);
                        ChangeRestartButtonState(true, true);
                        commandState = CommandState.NoCommandInProgress;
                    }
                    break;

                // Last step of zero adjustment: a dialog, then the transfer offer on success.
                case CommandState.SendingZeroAdjustmentSaveCommand:
                    ClearProgressBar();

                    if (isSuccesful)
                    {
                        int RBack=0;
                        globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Zero_Adjustment_Result, Resources.Msg_Zero_Adjustment_Success, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                        InitiateTransferToFDRCommand();
                    }
                    else
                    {
                        int RBack=0;
                        globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Zero_Adjustment_Result, Resources.Msg_Zero_Adjustment_Fail, PrivateDialogMessageButtons.OK, PrivateDialogMessageDefault.Button1, out RBack);
                    }
                    commandState = CommandState.NoCommandInProgress;
                    break;

                // Because Home already set the no-calibration state, a failed cancel leaves the
                // screen there as well; only the progress message is cleared.
                case CommandState.sendingCancelCommand:
                    ClearProgressBar();
                    commandState = CommandState.NoCommandInProgress;
                    if (isSuccesful)
                    {
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithNoCalibrationSelection;
                    }



                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Asks the operator whether to save to the server, with No as the default button. Only a
        /// Yes answer continues. The flag is set before ReadParametersCustom, so GetReadResult
        /// sends the coming read-back to the DTM function instead of treating it as a measurement.
        /// </summary>
        private void InitiateTransferToFDRCommand()
        {
            int RBack = 0;
            globalDataProvider.globalData.MainScreen.UserFunction.ShowConfirmationDialog(PrivateDialogMessageType.Information, Resources.Title_Save, Resources.Msg_Save, PrivateDialogMessageButtons.YesNo, PrivateDialogMessageDefault.Button2, out RBack);

            if (RBack == (int)DialogResult.Yes)
            {
                IsDTMFunctionExecutionInProgress = true;
                globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___);
                ReadParametersCustom();
            }
        }

        /// <summary>
        /// Hides the progress message on both the procedure panel and the initiator panel, because
        /// different steps show it on one or both.
        /// </summary>
        private void ClearProgressBar()
        {
            globalDataProvider.globalData.CalibrationProcedure.DisplayProgressMessage(false, "");
            globalDataProvider.globalData.Initiator.DisplayProgressMessage(false, "");
        }

        /// <summary>
        /// Relies on the caller to have written the store command code into the command parameter
        /// and set commandState first.
        /// </summary>
        private void SendStoreCalibrationCommand()
        {
            globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___);
            SendCommand(CommandEnumeration.StoreCalibrationCommand);
        }

        /// <summary>
        /// While a save to the server is in progress, the result is the read-back of
        /// ReadParametersCustom and goes to the DTM's transfer function. Otherwise accepts only a
        /// single result carrying the factory-measurement parameter, and ignores anything else.
        /// After these guards the Count == 1 checks below always hold.
        /// </summary>
        internal void GetReadResult(List<IParameter> results)
        {
            if (IsDTMFunctionExecutionInProgress)
            {
                IsDTMFunctionExecutionInProgress = false;
                globalDataProvider.globalData.MainScreen.UserFunction.ExecuteDTMFunction(Resources.Transfer_To_FDR_Function_ID, results);
                ClearProgressBar();
                return;
            }
            if (results == null || results.Count != 1)
            {
                return;
            }
            if (results[0].ParameterID != Resources.P_Fact_Param_ID)
            {
                return;
            }
            // Each case clears the progress message, passes the measured value to SetSegmentResult
            // and sets the result text. The text is the success message only when this was the
            // last step of the procedure, and blank otherwise.
            switch (commandState)
            {
                case CommandState.ReadingFactMeasurementWithSpanAdjustment:
                    ClearProgressBar();
                    if (results.Count == 1)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.UpdateUserInformation(new List<string>()
                        {
                        globalDataProvider.globalData.CalibrationMessage.GetSpanAdjustmentStartMesage(globalDataProvider.globalData.Initiator.tbCalibLoad1.Value.ToString(CultureInfo.InvariantCulture)),
                        globalDataProvider.globalData.CalibrationMessage.GetSpanAdjustmentSegment1SuccesMesage()
                        });
                        // The parameter's current value goes to the procedure panel unchanged. Any
                        // formatting is up to SetSegmentResult.
                        globalDataProvider.globalData.CalibrationProcedure.SetSegmentResult(results[0].ParameterCurrentValue);
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Success, true);
                        commandState = CommandState.NoCommandInProgress;
                    }
                    else
                        commandState = CommandState.NoCommandInProgress;
                    break;
                // Zero acquisition is never the last physical step, so the result text is cleared,
                // not set to success.
                case CommandState.ReadingFactMeasurementAfterPhyCalibZeroAdjustment:
                    ClearProgressBar();
                    if (results.Count == 1)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.SetSegmentResult(results[0].ParameterCurrentValue);
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult("" , true);
                    }
                    commandState = CommandState.NoCommandInProgress;
                    break;
                case CommandState.ReadingFactMeasurementAfterPhyCalibSeg1:
                    ClearProgressBar();
                    if (results.Count == 1)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.SetSegmentResult(results[0].ParameterCurrentValue);
                        // With "1" selected segment, segment 1 completes the calibration and the
                        // success text is shown. With more segments the text is blank until the
                        // last one.
                        if (globalDataProvider.globalData.Initiator.GetNumberOfSelectedSegments() == "1")
                        {
                            globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Success, true);
                        }
                        else
                        {
                            globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult("", true);
                        }
                    }
                    commandState = CommandState.NoCommandInProgress;
                    break;

                case CommandState.ReadingFactMeasurementAfterPhyCalibSeg2:
                    ClearProgressBar();
                    if (results.Count == 1)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.SetSegmentResult(results[0].ParameterCurrentValue);
                        // As above, but segment 2 completes the calibration when "2" segments are
                        // selected.
                        if (globalDataProvider.globalData.Initiator.GetNumberOfSelectedSegments() == "2")
                        {
                            globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Success, true);
                        }
                        else
                        {
                            globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult("", true);
 
                        }
                    }
                    commandState = CommandState.NoCommandInProgress;

                    break;
                // Segment 3 is always the last physical step, so success is shown unconditionally.
                case CommandState.ReadingFactMeasurementAfterPhyCalibSeg3:
                    ClearProgressBar();
                    if (results.Count == 1)
                    {
                        globalDataProvider.globalData.CalibrationProcedure.SetSegmentResult(results[0].ParameterCurrentValue);
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Success, true);

                    }
                    commandState = CommandState.NoCommandInProgress;
                    break;


                case CommandState.ReadingFactMeasurementAfterZeroAdjustment:
                    ClearProgressBar();
                    if (results.Count == 1)
                    {

                        globalDataProvider.globalData.CalibrationProcedure.SetSegmentResult(results[0].ParameterCurrentValue);
                        globalDataProvider.globalData.CalibrationProcedure.ChangeCalibResult(Resources.Msg_Calib_Result_Success, true);

                    }
                    commandState = CommandState.NoCommandInProgress;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// This is to read the factory measurement
        /// </summary>
        private void ReadFactoryMeasurement()
        {
            // Requests exactly one parameter, the factory-measurement ID. This matches
            // GetReadResult's guard, which accepts only a single result with that ID.
            List<string> listParameters = new List<string>();
            listParameters.Add(Resources.P_Fact_Param_ID);
            globalDataProvider.globalData.MainScreen.ReadParameters(listParameters);
        }


        /// <summary>
        /// This is to perform theoritical calibration
        /// </summary>
        private void PerformTheoriticalCalibration()
        {
            // Search the parameter list for Command ID
            IParameter commandIdParameter = globalDataProvider.globalData.Collection.GetParameterFromID(Resources.CommandParameterID);


            // If the command parameter is missing, nothing is sent and commandState is not
            // changed.
            if (commandIdParameter != null)
            {
                CommandEnumeration commandenumvalue;
                // The sensor-sensitivity check box chooses between the scaling and the zero
                // command. Both are then tracked under SendingTheoriticalScalingCommand, so the
                // same result handling applies.
                if (globalDataProvider.globalData.Initiator.checkBoxSensorSensit.Checked)
                {
                    commandenumvalue = CommandEnumeration.TheoriticalScalingCommand;
                    commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.TheoriticalScalingCommand);
                    globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.CalibrationInitiator_b_StartTheoretCalibration_Click_Sensor_theoretical_calibration_in_progress____);
                }
                else
                {
                    commandenumvalue = CommandEnumeration.TheoriticalZeroCommand;
                    commandIdParameter.ParameterCurrentValue = globalDataProvider.globalData.DataProvider.CommandDataProvider(CommandEnumeration.TheoriticalZeroCommand);
                    globalDataProvider.globalData.Initiator.DisplayProgressMessage(true, Resources.CalibrationInitiator_b_StartTheoretCalibration_Click_Zero_theoretical_calibration_in_progress____);
                }
                commandState = CommandState.SendingTheoriticalScalingCommand;
                SendCommand(commandenumvalue);
            }
        }

        /// <summary>
        /// Invoke the command handler call
        /// </summary>
        /// <param name="command"></param>
        private void SendCommand(CommandEnumeration command)
        {
            // Every device command sent here goes through the global command handler. The matching
            // outcome is then handled by GetCommandExecutionResult according to commandState.
            globalDataProvider.globalData.CommandHandler.HandleCommand(command);
        }

        #region Button State Functions

        /// <summary>
        /// The button-state helpers share one pattern. When visible, they set enabled and relabel;
        /// when hidden, only Visible changes. Apply, Retry and Next all act on the Apply button,
        /// and Start, Save and Restart on the Start button, so the last helper called on a button
        /// decides its role.
        /// </summary>
        internal void ChangeApplyButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                ApplyButton.Visible = true;
                ApplyButton.Enabled = isEnabled;
                ApplyButton.Text = Resources.ParentCalibrationControl_ParentCalibrationControl_Apply;
            }
            else
                ApplyButton.Visible = false;
        }

        /// <summary>
        /// Only toggles the progress strip; no animation is started or stopped here.
        /// </summary>
        internal void ChangeProgressUpdateState(Boolean isVisible)
        {
            pictureBox.Visible = isVisible;
        }

        internal void ChangeStartButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                StartButton.Visible = true;
                StartButton.Enabled = isEnabled;
                StartButton.Text = Resources.ParentCalibrationControl_ParentCalibrationControl_Start;
            }
            else
                StartButton.Visible = false;
        }

        internal void ChangeNextButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                ApplyButton.Visible = true;
                ApplyButton.Enabled = isEnabled;
                ApplyButton.Text = Resources.ParentCalibrationControl_Button2ClickHandler_Next;
            }
            else
                ApplyButton.Visible = false;
        }

        internal void ChangeSaveButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                StartButton.Visible = true;
                StartButton.Enabled = isEnabled;
                StartButton.Text = Resources.ParentCalibrationControl_Button1ClickHandler_Save_Memory;
            }
            else
                StartButton.Visible = false;
        }

        internal void ChangeRestartButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                StartButton.Visible = true;
                StartButton.Enabled = isEnabled;
                StartButton.Text = Resources.ParentCalibrationControl_Button1ClickHandler_Restart;
            }
            else
                StartButton.Visible = false;
        }

        /// <summary>
        /// Home and Cancel take turns. Showing Home hides Cancel, and hiding Home shows Cancel.
        /// isEnabled applies only to Home, and Cancel keeps its own enabled flag.
        /// </summary>
        internal void ChangeHomeButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                HomeButton.Visible = true;
                HomeButton.Enabled = isEnabled;
                HomeButton.Text = Resources.ParentCalibrationControl_ParentCalibrationControl_Home;
                cancelButton.Visible = false;
            }
            else
            {
                HomeButton.Visible = false;
                cancelButton.Visible = true;
            }
        }

        /// <summary>
        /// Transfer is visible outside running procedures and hidden during them by the state
        /// functions.
        /// </summary>
        internal void ChangeTransferButtonState(Boolean isVisible, Boolean isEnabled)
        {
            if (isVisible)
            {
                transferButton.Visible = true;
                transferButton.Enabled = isEnabled;
                transferButton.Text = Resources.ParentCalibrationControl_ParentCalibrationControl_Transfer;
            }
            else
                transferButton.Visible = false;
        }

        #endregion


        /// <summary>
        /// This is to handle the AC update from device(which will be sent as change indication message)
        /// </summary>
        /// <param name="parameters"></param>
        internal void UpdateCommonParameters(List<IParameter> parameters)
        {
            // Only the legal sealing switch parameter is acted on; every other ID in the list is
            // skipped. If the list contains that ID more than once, the last entry decides the
            // state.
            foreach (IParameter param in parameters)
            {
                this.DisplayDebugInfo("Inside Update Common Parameters");
                if (param.ParameterID == Resources.Param_Legal_Sealing_Switch_ID)
                {
                    // Hides the initiator's progress message before the state changes.
                    globalDataProvider.globalData.Initiator.DisplayProgressMessage(false, null);

                    String value = param.ParameterCurrentValue;
                    // "1" or "true" in any letter case turns calibration off. Any other value,
                    // including "0" or null, leads to the no-calibration state. The static
                    // String.Equals returns false for null, so a null value does not throw.
                    if (value == "1" || String.Equals(value, "true", StringComparison.InvariantCultureIgnoreCase))
                    {
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.CalibrationDisabledState;
                    }
                    else
                    {
                        globalDataProvider.globalData.CurrentCalibrationState = CalibrationStates.InitialStateWithNoCalibrationSelection;
                    }

                }
            }
        }

        private void DisplayDebugInfo(String message)
        {
        }

        /// <summary>
        /// Requests a fixed list of sixteen parameter IDs: the user calibration zero and span
        /// coefficients, scale settings, segment count, the three calibration loads, the
        /// sensitivities, maximum divisions and restore status. While
        /// IsDTMFunctionExecutionInProgress is set, GetReadResult sends the whole result list to
        /// the DTM transfer function.
        /// </summary>
        internal bool ReadParametersCustom()
        {
            try
            {
                List<string> ParamList = new List<string>();
                ParamList.Add("P_UserCalibrationZero_ID");
                ParamList.Add("P_UserSpanCoeff1_ID");
                ParamList.Add("P_UserSpanCoeff2_ID");
                ParamList.Add("P_UserSpanCoeff3_ID");

                ParamList.Add("P_MaxCapacity_ID");
                ParamList.Add("P_Unit_ID");
                ParamList.Add("P_ScaleInterval_ID");
                ParamList.Add("P_DecimalPointPosition_ID");

                ParamList.Add("P_NbrOfSegment_ID");

                ParamList.Add("P_CalibrationLoad1_ID");
                ParamList.Add("P_CalibrationLoad2_ID");
                ParamList.Add("P_CalibrationLoad3_ID");

                ParamList.Add("P_ZeroSensitivity_ID");
                ParamList.Add("P_SensorSensitivity_ID");

                ParamList.Add("P_Max_Devisions_Number_ID");

                ParamList.Add("P_Restore_Device_Calibrated_Status_ID");

                if (ParamList.Count > 0)
                {
                    globalDataProvider.globalData.MainScreen.ReadParameters(ParamList);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception from the read request is written to the trace output, and the
                // method returns false.
                Trace.WriteLine("Error in 4 ReadParameters after saving memory" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// This is to dispose the events, handlers and parameters
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            //This check is to avoid the control dispose in a different thread instead of the control thread
            if (disposing && this.InvokeRequired)
            {
                // Dispose can be called from a thread other than the one that created the control.
                // Invoke runs Dispose(true) again on the control's thread and waits for it, and
                // that second call takes the else branch because InvokeRequired is then false.
                this.Invoke(new DisposeInvoker(this.Dispose), true);
            }

            else
            {

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // The base Control.Dispose disposes the child buttons and the picture box that
                // InitializeComponent added to Controls.
                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            this.startButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.homeButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.transferButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // startButton
            //
            this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.startButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startButton.Location = new System.Drawing.Point(609, 6);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(102, 31);
            this.startButton.TabIndex = 0;
            this.startButton.Text = "button1";
            this.startButton.UseVisualStyleBackColor = true;
            //
            // applyButton
            //
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.applyButton.Location = new System.Drawing.Point(751, 6);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(102, 31);
            this.applyButton.TabIndex = 1;
            this.applyButton.Text = "button2";
            this.applyButton.UseVisualStyleBackColor = true;
            //
            // pictureBox
            //
            this.pictureBox.Image = global::CalibrationControlLib.Resources.progressBar;
            this.pictureBox.Location = new System.Drawing.Point(172, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(220, 19);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 2;
            this.pictureBox.TabStop = false;
            //
            // homeButton
            //
            this.homeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.homeButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.homeButton.Location = new System.Drawing.Point(21, 12);
            this.homeButton.Name = "homeButton";
            this.homeButton.Size = new System.Drawing.Size(102, 31);
            this.homeButton.TabIndex = 3;
            this.homeButton.Text = "Home";
            this.homeButton.UseVisualStyleBackColor = true;
            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(475, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(102, 31);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Visible = false;
            //
            // transferButton
            //
            this.transferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.transferButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferButton.Location = new System.Drawing.Point(22, 6);
            this.transferButton.Name = "transferButton";
            this.transferButton.Size = new System.Drawing.Size(144, 37);
            this.transferButton.TabIndex = 5;
            this.transferButton.Text = "Save calibration from device to FDR server ";
            this.transferButton.UseVisualStyleBackColor = true;
            //
            // NavigationControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.transferButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.homeButton);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.startButton);
            this.Name = "NavigationControl";
            this.Size = new System.Drawing.Size(871, 52);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The designer container. Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backing field for StartButton; see that property for its roles.
        /// </summary>
        private Button startButton;
        /// <summary>
        /// Backing field for ApplyButton; see that property for its roles.
        /// </summary>
        private Button applyButton;
        private PictureBox pictureBox;
        private Button homeButton;
        /// <summary>
        /// Has no public getter, so ButtonClicked and ChangeHomeButtonState use the field directly.
        /// </summary>
        private Button cancelButton;
        /// <summary>
        /// Exposed through TransferButton; it is hidden during running procedures by
        /// ChangeTransferButtonState.
        /// </summary>
        private Button transferButton;


    }
}
