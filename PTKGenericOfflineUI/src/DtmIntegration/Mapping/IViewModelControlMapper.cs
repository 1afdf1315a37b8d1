/*
 * Declares the contract to build a control view model from FDT control info, and later to copy
 * control data onto it.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    public interface IViewModelControlMapper
    {
        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);

        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);
    }

}
