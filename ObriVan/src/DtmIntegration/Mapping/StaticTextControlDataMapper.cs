using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// the Implemenation of the Generiv ViewModelControlMapper for FdtStaticTextControlInfo Class, teh also implements the Mapping of the StaticTextControlData Information
    /// The mapping is performed by the standdard Generic Control Data Mapping
    /// </summary>
    internal class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        /// <summary>
        /// Generate the StaticTextControlViewModel object from the static FDT staticTextControl info, the current implementation maps the layout attribute,oveerwrite size and label lines
        /// </summary>
        /// <param name="fdtStaticTextControlInfo">the static FDT staticTextControlInfo</param>
        /// <returns>the instance of StaticTextControlViewModel</returns>
        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            // Layout is mapped first, so the overwrite elements below replace any size and label
            // lines it set.
            var viewModel = new StaticTextControlViewModel();
            MapLayoutAttributes(viewModel, fdtStaticTextControlInfo);
            // Both dimensions are copied together. An element that leaves out one attribute gives
            // 0 for it.
            if (fdtStaticTextControlInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }
            // Without the element, the label lines from the layout mapping are kept.
            if (fdtStaticTextControlInfo.OverwriteLabelLines != null)
                viewModel.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            return viewModel;
        }
    }
}
