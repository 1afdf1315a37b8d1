/*
 * Extends the DtmIntegration UpdateReason constants with integer update codes for layout loading,
 * view data, connect and disconnect, plus string item keys and key prefixes.
 */
namespace SelmeRio.Constants
{
    public class UpdateReason : DtmIntegration.Constants.UpdateReason
    {
        public const int UpdateReasonLoadLayout = 130;
        public const int UpdateReasonUpdateViewData = 100;
        public const int UpdateReasonConnect = 101;
        public const int UpdateReasonDisConnect = 102;

        public const string ItemKeySetValue = "SetValue::";
        public const string ItemKeySetValueOnline = "SetValueOnline::";

        public const string ITEM_KEY_UPLOAD_DEVICE_DATA = "Upload Device Data";
    }
}
