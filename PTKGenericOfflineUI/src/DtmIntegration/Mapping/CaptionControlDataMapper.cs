/*
 * Builds a CaptionControlViewModel from a deserialized caption entry. It calls the inherited
 * MapLayoutAttributes first and then, only when an OverwriteSize element is present, sets
 * ControlHeight and ControlWidth from it.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    internal class CaptionControlDataMapper : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
    {
        public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
        {
            var viewModel = new CaptionControlViewModel();

            MapLayoutAttributes(viewModel, fdtCaptionControlInfo);

            // Without OverwriteSize, height and width keep whatever the view model holds after
            // MapLayoutAttributes.
            if (fdtCaptionControlInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
            }
            return viewModel;
        }
    }
}
