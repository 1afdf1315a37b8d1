/*
 * Builds the span adjustment step texts by joining resource strings.
 */
namespace CalibrationControlLib.Helper
{
    /// <summary>
    /// Step texts of the span adjustment.
    /// </summary>
    public class CalibrationMessage
    {
        public string GetSpanAdjustmentStartMesage(string calibrationLoad)
        {
            // The load text is inserted between the two resource texts as given, with no spaces
            // added.
            return Resources.Deposit_a_Load + calibrationLoad + Resources.Span_Adjustment_Start;
        }

        public string GetSpanAdjustmentSegment1SuccesMesage()
        {
            // The success and error texts differ only in the final OK or Error resource.
            return Resources.Span_Adjustment_Progress_Msg + " " + Resources.OK;
        }

        public string GetSpanAdjustmentSegment1ErrorMesage()
        {
            return Resources.Span_Adjustment_Progress_Msg + " " + Resources.Error;
        }
    }
}
