/*
 * Builds the view model for a tabbed view. Each tab's layout goes through the shared registry to
 * the mapper registered for its runtime type, which may be this mapper again for nested tabs. The
 * resulting views are set on the tabbed model in TabbedViews order.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    public class TabbedApplicationViewMapper : ApplicationViewDataMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>
    {
        public TabbedApplicationViewMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        public override GenericTabbedApplicationViewViewModel CreateViewModel(TabbedViewInfo layoutInfo,
                                                                              ApplicationAreaInfo applicationAreaInfo)
        {
            GenericTabbedApplicationViewViewModel viewModel = new GenericTabbedApplicationViewViewModel
            {
                ApplicationViewId = layoutInfo.ViewId
            };

            List<ApplicationViewBaseViewModel> tabViewModels = new List<ApplicationViewBaseViewModel>();
            foreach (ViewLayoutInfo tabLayoutInfo in layoutInfo.TabbedViews)
            {
                IApplicationViewDataMapper viewMapper = this.ViewModelMapper.ApplicationViewMappers.GetByLayoutType(tabLayoutInfo.GetType());
                // Tabs with no registered mapper are dropped, so the result can hold fewer views
                // than TabbedViews.
                if (viewMapper != null)
                {
                    ApplicationViewBaseViewModel tabViewModel = viewMapper.CreateViewModel(tabLayoutInfo, applicationAreaInfo);
                    tabViewModels.Add(tabViewModel);
                }
            }
            viewModel.SetApplicationViews(tabViewModels);
            return viewModel;
        }
    }
}
