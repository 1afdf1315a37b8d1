using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Builds the view model of a whole application view from its layout.
    /// </summary>
    public interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }
}
