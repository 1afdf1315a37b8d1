/*
 * Builds a StaticTextControlViewModel from a static text description: layout attributes first,
 * then the optional size override and the label line override. Each override is copied only when
 * its node exists; otherwise the model keeps its own defaults.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    #region Public Classes

    internal class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        #region Public Methods

        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            var viewModel = new StaticTextControlViewModel();

            MapLayoutAttributes(viewModel, fdtStaticTextControlInfo);

            // map overwrite size if it exists
            if (fdtStaticTextControlInfo.OverwriteSize != null)
            {
                // Height and width come from one OverwriteSize node, so both are replaced together
                // or neither is.
                viewModel.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }

            // map overwrite label lines if it exists
            if (fdtStaticTextControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            }

            return viewModel;
        }

        #endregion

    }

    #endregion

}
