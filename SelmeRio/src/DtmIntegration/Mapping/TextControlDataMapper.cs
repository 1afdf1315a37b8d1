/*
 * Maps text controls in the same way the packed ASCII mapper does. CreateViewModel copies
 * auto-size, string length, optional size and label-line overrides and a validator from the layout
 * entity. MapControlData applies the inherited mapping first and then changes the string length
 * and validator only when the control data provides them.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using CustomScreenInterface;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SelmeRio.DtmIntegration.XmlEntities;


    internal class TextControlDataMapper : ParameterControlDataMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, TextControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The length changes only when it is flagged as specified, so an omitted length never
            // becomes 0.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            // A null validator keeps the one set earlier, for example by CreateViewModel.
            var validator = this.CreateValidator(controlDataInfo.Validator);
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        public override TextControlViewModel CreateViewModel(FdtTextControlInfo layoutInfo)
        {
            var textControlViewModel = new TextControlViewModel();

            this.MapLayoutAttributes(textControlViewModel, layoutInfo);

            textControlViewModel.AutoSize = layoutInfo.AutoSize;
            textControlViewModel.StringLength = layoutInfo.StringLength;

            if (layoutInfo.OverwriteSize != null)
            {
                textControlViewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                textControlViewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                textControlViewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            textControlViewModel.Validator = this.CreateValidator(layoutInfo.Validator);

            return textControlViewModel;
        }
    }
}
