namespace PTKGenericOfflineUI.FdtActiveX
{
    /// <summary>
    /// Used for updating the view - sent by the container. Mostly used for parameter changes
    /// </summary>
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
