using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// the Implemenation of the Generiv ViewModelControlMapper for FdtCaptionControlInfo Class, teh also implements the Mapping of the ControlData Information
    /// </summary>
    internal class CaptionControlDataMapper : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
    {
        /// <summary>
        /// Generate the CaptionControlViewModel object from the static FDT captionControl info
        /// </summary>
        /// <param name="fdtCaptionControlInfo">the static FDT CaptionControlInfo</param>
        /// <returns>the instance of CaptionControlViewModel</returns>
        public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
        {
            // Any size set by the layout mapping is replaced when OverwriteSize is present.
            // Otherwise the layout values stay.
            var viewModel = new CaptionControlViewModel();
            MapLayoutAttributes(viewModel, fdtCaptionControlInfo);
            if (fdtCaptionControlInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
            }
            return viewModel;
        }
    }
}
