/*
 * Specializes ViewModelMapper so that its control lookup holds this program's identity,
 * configuration and process-data mappers.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration;
using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using PTKGenericOfflineUI.views;
using PTKGenericOfflineUI.views.Configuration;
using PTKGenericOfflineUI.Views.ProcessData;


namespace PTKGenericOfflineUI
{
    internal class MyViewModelMapper : ViewModelMapper
    {
        public MyViewModelMapper(DtmUiViewModel viewModel, TextResources textResources) : base(viewModel, textResources)
        {
        }

        /// <summary>
        /// Does not call the base method, so built-in controls such as text or combo box get no
        /// mapper, and MapControlData skips them when the lookup yields none. Application-view
        /// registration is inherited unchanged.
        /// </summary>
        protected override void RegisterControlMappers()
        {
            ControlMappers.AddControlMapper<IdentityControlXmlEntity, ControlDataInfo, IdentityControlViewModel>(new IdentityControlViewModelMapper());
            ControlMappers.AddControlMapper<ConfigurationControlXmlEntity, ControlDataInfo, ConfigurationControlViewModel>(new ConfigurationControlViewModelMapper());
            ControlMappers.AddControlMapper<ProcessDataControlXmlEntity, ControlDataInfo, ProcessDataControlViewModel>(new ProcessDataControlViewModelMapper());
        }
    }
}
