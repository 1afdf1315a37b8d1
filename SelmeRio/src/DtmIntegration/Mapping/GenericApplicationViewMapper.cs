/*
 * Builds the view model for a generic application view from its deserialized layout description.
 * CreateViewModel copies the layout's view id, label, help context id, label auto-sizing flag and
 * vertical divider, and converts the layout manager text into the LayoutManager enum. It then
 * passes the new model and the area information to the base class's MapFdtControls before
 * returning it.
 */
using SelmeRio.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SelmeRio.DtmIntegration.Mapping
{
    class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
    {
        public GenericApplicationViewMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            GenericApplicationViewViewModel viewModel = new GenericApplicationViewViewModel()
                                                            {
                                                                ApplicationViewId = layoutInfo.ViewId,
                                                                AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
                                                                HelpContextId = layoutInfo.HelpContextId,
                                                                Label = layoutInfo.Label,
                                                                LayoutManager = (LayoutManager)System.Enum.Parse(typeof(LayoutManager), layoutInfo.LayoutManager),
                                                                VerticalDivider = layoutInfo.VerticalDivider
                                                            };
            
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);

            return viewModel;
        }
    }
}
