/*
 * Builds a caption view model from a deserialized caption control description. Shared layout
 * attributes are copied through the base class's MapLayoutAttributes, then the optional
 * OverwriteSize element, when present, replaces the control's height and width.
 */
using SelmeRio.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SelmeRio.DtmIntegration.Mapping
{
    class CaptionControlDataMapper : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
    {
        public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
        {
            CaptionControlViewModel result = new CaptionControlViewModel();

            MapLayoutAttributes(result, fdtCaptionControlInfo);

            if (fdtCaptionControlInfo.OverwriteSize != null)
            {
                result.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
                result.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
            }

            return result;
        }
    }

}
