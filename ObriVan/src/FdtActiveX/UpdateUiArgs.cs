/*
 * Immutable pair of an integer update reason and an untyped details object, both fixed at
 * construction.
 */
namespace ObriVan.FdtActiveX
{
    public class UpdateUiArgs
    {
        public UpdateUiArgs(int reason, object details)
        {
            Reason = reason;
            Details = details;
        }

        public object Details { get; private set; }

        public int Reason { get; private set; }
    }
}
