using System;
using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Maps a GenericView layout and its controls to a <see cref="GenericApplicationViewViewModel"/>.
    /// </summary>
    internal class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
    {
        public GenericApplicationViewMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // layoutManager must name a LayoutManager member exactly (Column, Absolute), or
            // Enum.Parse throws.
            var viewModel = new GenericApplicationViewViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
                Label = layoutInfo.Label,
                LayoutManager = (LayoutManager)Enum.Parse(typeof (LayoutManager), layoutInfo.LayoutManager),
                VerticalDivider = layoutInfo.VerticalDivider
            };

            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);
            return viewModel;
        }
    }
}
