using System.Globalization;
using System.Resources;

namespace CalibrationControlLib
{
    /// <summary>
    /// Strongly-typed access to Resources.resx (texts, parameter IDs and the progress image).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return resourceManager ?? (resourceManager = new ResourceManager("CalibrationControlLib.Resources", typeof(Resources).Assembly)); }
        }

        internal static CultureInfo Culture { get; set; }

        internal static System.Drawing.Bitmap progressBar => (System.Drawing.Bitmap)ResourceManager.GetObject("progressBar", Culture);

        internal static string CommandParameterID => ResourceManager.GetString("CommandParameterID", Culture);
        internal static string P_Fact_Param_ID => ResourceManager.GetString("P_Fact_Param_ID", Culture);
        internal static string Param_Legal_Sealing_Switch_ID => ResourceManager.GetString("Param_Legal_Sealing_Switch_ID", Culture);
        internal static string Transfer_To_FDR_Function_ID => ResourceManager.GetString("Transfer_To_FDR_Function_ID", Culture);
        internal static string ParentCalibrationControl_ParentCalibrationControl_Apply => ResourceManager.GetString("ParentCalibrationControl_ParentCalibrationControl_Apply", Culture);
        internal static string ParentCalibrationControl_ParentCalibrationControl_Start => ResourceManager.GetString("ParentCalibrationControl_ParentCalibrationControl_Start", Culture);
        internal static string ParentCalibrationControl_ParentCalibrationControl_Home => ResourceManager.GetString("ParentCalibrationControl_ParentCalibrationControl_Home", Culture);
        internal static string ParentCalibrationControl_ParentCalibrationControl_Retry => ResourceManager.GetString("ParentCalibrationControl_ParentCalibrationControl_Retry", Culture);
        internal static string ParentCalibrationControl_ParentCalibrationControl_Transfer => ResourceManager.GetString("ParentCalibrationControl_ParentCalibrationControl_Transfer", Culture);
        internal static string ParentCalibrationControl_Button2ClickHandler_Next => ResourceManager.GetString("ParentCalibrationControl_Button2ClickHandler_Next", Culture);
        internal static string ParentCalibrationControl_Button1ClickHandler_Save_Memory => ResourceManager.GetString("ParentCalibrationControl_Button1ClickHandler_Save_Memory", Culture);
        internal static string ParentCalibrationControl_Button1ClickHandler_Restart => ResourceManager.GetString("ParentCalibrationControl_Button1ClickHandler_Restart", Culture);
        internal static string Phy_calib_Start_Msg => ResourceManager.GetString("Phy_calib_Start_Msg", Culture);
        internal static string Phy_Zero_Acquisition_In_Progress => ResourceManager.GetString("Phy_Zero_Acquisition_In_Progress", Culture);
        internal static string Phy_S1_Acquisition_In_Progress => ResourceManager.GetString("Phy_S1_Acquisition_In_Progress", Culture);
        internal static string Phy_S2_Acquisition_In_Progress => ResourceManager.GetString("Phy_S2_Acquisition_In_Progress", Culture);
        internal static string Phy_S3_Acquisition_In_Progress => ResourceManager.GetString("Phy_S3_Acquisition_In_Progress", Culture);
        internal static string Span_Adjustment_Progress_Msg => ResourceManager.GetString("Span_Adjustment_Progress_Msg", Culture);
        internal static string Span_Adjustment_Start => ResourceManager.GetString("Span_Adjustment_Start", Culture);
        internal static string Zero_Adjust_In_Progress => ResourceManager.GetString("Zero_Adjust_In_Progress", Culture);
        internal static string Cancel_Cmd_Msg => ResourceManager.GetString("Cancel_Cmd_Msg", Culture);
        internal static string CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___ => ResourceManager.GetString("CalibrationProcedure_b_CloseCalib_Click_Memory_saving_in_progress___", Culture);
        internal static string CalibrationInitiator_b_StartTheoretCalibration_Click_Sensor_theoretical_calibration_in_progress____ => ResourceManager.GetString("CalibrationInitiator_b_StartTheoretCalibration_Click_Sensor_theoretical_calibration_in_progress____", Culture);
        internal static string CalibrationInitiator_b_StartTheoretCalibration_Click_Zero_theoretical_calibration_in_progress____ => ResourceManager.GetString("CalibrationInitiator_b_StartTheoretCalibration_Click_Zero_theoretical_calibration_in_progress____", Culture);
        internal static string CalibrationInitiator_WriteParameters_Fail => ResourceManager.GetString("CalibrationInitiator_WriteParameters_Fail", Culture);
        internal static string CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition => ResourceManager.GetString("CalibrationProcedure_RestartCalibManager_Please_check_there_is_no_load_on_the_load_cell_then_click_Next_button_to_launch_zero_acquisition", Culture);
        internal static string CalibrationProcedure_FullPhysicalCalibrationSequence_ => ResourceManager.GetString("CalibrationProcedure_FullPhysicalCalibrationSequence_", Culture);
        internal static string CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_ => ResourceManager.GetString("CalibrationProcedure_FullPhysicalCalibrationSequence___then_click_Next_button_to_start_the_first_segment_acquisition_", Culture);
        internal static string Deposit_a_Load => ResourceManager.GetString("Deposit_a_Load", Culture);
        internal static string segment_1_acquisition_in_progress => ResourceManager.GetString("segment_1_acquisition_in_progress", Culture);
        internal static string segment_2_start => ResourceManager.GetString("segment_2_start", Culture);
        internal static string segment_3_start => ResourceManager.GetString("segment_3_start", Culture);
        internal static string segmen_2_in_progress => ResourceManager.GetString("segmen_2_in_progress", Culture);
        internal static string segmen_3_in_progress => ResourceManager.GetString("segmen_3_in_progress", Culture);
        internal static string OK => ResourceManager.GetString("OK", Culture);
        internal static string Error => ResourceManager.GetString("Error", Culture);
        internal static string Msg_Calib_Result_Success => ResourceManager.GetString("Msg_Calib_Result_Success", Culture);
        internal static string Msg_Calib_Result_Fail => ResourceManager.GetString("Msg_Calib_Result_Fail", Culture);
        internal static string Title_Theoritical_Calibration_Result => ResourceManager.GetString("Title_Theoritical_Calibration_Result", Culture);
        internal static string Msg_Theoritical_Calibration_Success => ResourceManager.GetString("Msg_Theoritical_Calibration_Success", Culture);
        internal static string Msg_Theoritical_Calibration_Fail => ResourceManager.GetString("Msg_Theoritical_Calibration_Fail", Culture);
        internal static string Title_Span_Adjustment_Result => ResourceManager.GetString("Title_Span_Adjustment_Result", Culture);
        internal static string Msg_Span_Adjustment_Success => ResourceManager.GetString("Msg_Span_Adjustment_Success", Culture);
        internal static string Msg_Span_Adjustment_Fail => ResourceManager.GetString("Msg_Span_Adjustment_Fail", Culture);
        internal static string Title_Physical_Calibration_Result => ResourceManager.GetString("Title_Physical_Calibration_Result", Culture);
        internal static string Msg_Physical_Calibration_Success => ResourceManager.GetString("Msg_Physical_Calibration_Success", Culture);
        internal static string Msg_Physical_Calibration_Fail => ResourceManager.GetString("Msg_Physical_Calibration_Fail", Culture);
        internal static string Msg_Physical_Calibration_Start_Fail => ResourceManager.GetString("Msg_Physical_Calibration_Start_Fail", Culture);
        internal static string Title_Zero_Adjustment_Result => ResourceManager.GetString("Title_Zero_Adjustment_Result", Culture);
        internal static string Msg_Zero_Adjustment_Success => ResourceManager.GetString("Msg_Zero_Adjustment_Success", Culture);
        internal static string Msg_Zero_Adjustment_Fail => ResourceManager.GetString("Msg_Zero_Adjustment_Fail", Culture);
        internal static string Title_Save => ResourceManager.GetString("Title_Save", Culture);
        internal static string Msg_Save => ResourceManager.GetString("Msg_Save", Culture);
    }
}
