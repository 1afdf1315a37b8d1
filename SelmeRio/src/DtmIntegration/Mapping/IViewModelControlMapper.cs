/*
 * Contract for mappers that create control view models from control descriptions and fill them
 * from control data.
 */
using SelmeRio.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SelmeRio.DtmIntegration.Mapping
{
    public interface IViewModelControlMapper
    {
        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);
        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);
    }
}
