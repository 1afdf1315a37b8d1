/*
 * Builds static text view models from layout, applying optional size and label-line overrides over
 * the common layout attributes. Runtime data mapping is left entirely to the base class.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    internal class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            var staticTextControl = new StaticTextControlViewModel();
            this.MapLayoutAttributes(staticTextControl, fdtStaticTextControlInfo);

            // Width and height are overridden together. Without the element, the view model keeps
            // its own default size.
            if (fdtStaticTextControlInfo.OverwriteSize != null)
            {
                staticTextControl.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                staticTextControl.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }
            if (fdtStaticTextControlInfo.OverwriteLabelLines != null)
            {
                staticTextControl.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            }

            return staticTextControl;
        }
    }
}
