namespace CalibrationControlLib.Helper
{
    /// <summary>
    /// States of the calibration workflow, held in GlobalData.CurrentCalibrationState.
    /// </summary>
    public enum CalibrationStates
    {
        InitialStateWithCalibrationScreenLoad,
        CalibrationDisabledState,
        InitialStateWithNoCalibrationSelection,
        InitialStateWithScaleparameterChanged,

        InitialStateWithTheoriticalCalibrationSelection,
        TheoriticalCalibrationWithSensitivityChanged,
        TheoriticalCalibrationWithApplyClicked,
        TheoriticalCalibrationWithStartClicked,

        InitialStateWithSpanAdjustmentSelection,
        SpanAdjustmentWithCalibLoad1Changed,
        SpanAdjustmentWithApplyClicked,
        SpanAdjustmentWithStartClicked,
        SpanAdjustmentWithNextClicked,
        SpanAdjustmentWithSaveClicked,

        InitialStateWithPhysicalCalibrationSelection,
        PhysicalCalibrationWithValueChanged,
        PhysicalCalibrationWithApplyClicked,
        PhysicalCalibrationWithStartClicked,
        PhysicalCalibrationWithNext1Clicked,
        PhysicalCalibrationWithNext2Clicked,
        PhysicalCalibrationWithNext3Clicked,
        PhysicalCalibrationWithNext4Clicked,
        PhysicalCalibrationWithSaveClicked,

        InitialStateWithZeroAdjustmentSelection,
        ZeroAdjustmentWithStartClicked,
        ZeroAdjustmentWithNextClicked,
        ZeroAdjustmentWithSaveClicked
    }

    /// <summary>
    /// Device commands. The value of each member is the code that DataProvider writes to the
    /// command parameter.
    /// </summary>
    public enum CommandEnumeration
    {
        CancelCommand = 1,
        TheoriticalScalingCommand = 2,
        TheoriticalZeroCommand = 3,
        SpanAdjustmentCommand = 4,
        StartPhysicalCalibrationCommand = 5,
        CalibrationZeroAcquisitionCommand = 6,
        Segment1AcquisitionCommand = 7,
        Segment2AcquisitionCommand = 8,
        Segment3AcquisitionCommand = 9,
        ZeroAdjustmentCommand = 10,
        StoreCalibrationCommand = 11
    }

    /// <summary>
    /// Marks the control that drives the calibration states (the navigation bar).
    /// </summary>
    public interface ICalibrationStateManager
    {
    }
}
