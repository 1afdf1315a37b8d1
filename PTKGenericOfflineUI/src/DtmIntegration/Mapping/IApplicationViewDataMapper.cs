/*
 * Declares the contract that builds an application area view model from a view layout description
 * and its application area information.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using PTKGenericOfflineUI.views;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    #region Public Methods

    public interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }

    #endregion

}
