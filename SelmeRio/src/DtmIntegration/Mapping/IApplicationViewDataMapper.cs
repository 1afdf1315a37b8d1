/*
 * Contract for turning a view layout and one application area description into an application view
 * model.
 */
using SelmeRio.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SelmeRio.DtmIntegration.Mapping
{
    public interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }
}
