using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Non-generic entry point, so mappers of different control types are called through one type.
    /// </summary>
    public interface IViewModelControlMapper
    {
        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);

        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);
    }
}
