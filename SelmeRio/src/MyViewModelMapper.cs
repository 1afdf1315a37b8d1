/*
 * Extends the base view model mapper with one extra control type. RegisterControlMappers registers
 * a UserFunctionViewModelMapper, so that UserFunctionControlXmlEntity elements described by
 * ControlDataInfo are mapped to UserFunctionViewModel instances.
 */
using SelmeRio.DtmIntegration;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SelmeRio.DtmIntegration.Mapping;

namespace SelmeRio
{
    class MyViewModelMapper : SelmeRio.DtmIntegration.Mapping.ViewModelMapper
    {
        public MyViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
            : base(viewModel, textResources)
        {
        }
        protected override void RegisterControlMappers()
        {
            base.ControlMappers.AddControlMapper<UserFunctionControlXmlEntity, SelmeRio.DtmIntegration.XmlEntities.ControlDataInfo, UserFunctionViewModel>(new UserFunctionViewModelMapper());
        }
    }
}
