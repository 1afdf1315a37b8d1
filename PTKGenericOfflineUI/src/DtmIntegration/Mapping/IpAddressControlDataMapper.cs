/*
 * Builds the view model for an IP address control from its layout entry, copying only the shared
 * layout attributes, with no control-specific data mapping.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    class IpAddressControlDataMapper : ParameterControlDataMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>
    {
        public override IpAddressControlViewModel CreateViewModel(FdtIpAddressControlInfo layoutInfo)
        {
            var controlViewModel = new IpAddressControlViewModel();
            this.MapLayoutAttributes(controlViewModel, layoutInfo);

            return controlViewModel;
        }
    }
}
