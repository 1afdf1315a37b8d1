namespace ObriVan.Constants
{
    /// <summary>
    /// Constants for genericview identify
    /// </summary>
    public class ViewIdentifier
    {
        /// <summary>
        /// Identifier string for the monitoring view
        /// </summary>
        public const string MonitoringView = "TAG_MON";
    }
}
