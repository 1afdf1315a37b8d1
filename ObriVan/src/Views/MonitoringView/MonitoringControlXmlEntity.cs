using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.Views.MonitoringView
{
    /// <summary>
    /// Monitoring control XML entity
    /// </summary>
    public class MonitoringControlXmlEntity : FdtControlInfo
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Default constructor
        /// </summary>
        public MonitoringControlXmlEntity()
        { }
        #endregion  CONSTRUCTOR

    }
}
