using System;

using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    /// <summary>
    ///     Represents the Mapper for the Generic Application View.
    /// </summary>
    internal class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GenericApplicationViewMapper" /> class for DTM.
        /// </summary>
        /// <param name="viewModelMapper">The view model mapper.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="viewModelMapper" /> cannot be null.</exception>
        public GenericApplicationViewMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        /// <summary>
        ///     Creates a view model instance for the Tabbed container layout.
        /// </summary>
        /// <param name="layoutInfo">The tabbed container layout information.</param>
        /// <param name="applicationAreaInfo">The application area information.</param>
        /// <returns>The <see cref="GenericApplicationViewViewModel" />.</returns>
        public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException when the layoutManager
            // attribute does not name a LayoutManager member, and ArgumentNullException when it is
            // absent, so a layout must spell the value exactly as the enum does.
            var viewModel = new GenericApplicationViewViewModel
                                {
                                    ApplicationViewId = layoutInfo.ViewId,
                                    AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
                                    HelpContextId = layoutInfo.HelpContextId,
                                    Label = layoutInfo.Label,
                                    LayoutManager = (LayoutManager)Enum.Parse(typeof(LayoutManager), layoutInfo.LayoutManager),
                                    VerticalDivider = layoutInfo.VerticalDivider
                                };

            // Child controls are mapped only after the view's own attributes are set, so the
            // returned view model carries both the view settings and its controls.
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);
            return viewModel;
        }
    }
}
