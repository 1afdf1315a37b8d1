/*
 * Immutable pair of an integer reason code and a details object, both fixed by the constructor.
 */
namespace SelmeRio.FdtActiveX
{
    public class UpdateUiArgs
    {
        public UpdateUiArgs(int reason, object details)
        {
            this.Reason = reason;
            this.Details = details;
        }

        public object Details { get; private set; }

        public int Reason { get; private set; }
    }
}
