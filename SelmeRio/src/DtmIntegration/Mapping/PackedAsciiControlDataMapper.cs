/*
 * Maps packed ASCII controls both from the layout XML and from later control data. CreateViewModel
 * sets the auto-size flag, string length, optional size and label-line overrides, and a validator.
 * MapControlData runs the inherited mapping first, then updates the string length and validator
 * only when the control data supplies them.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using CustomScreenInterface;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SelmeRio.DtmIntegration.XmlEntities;

    internal class PackedAsciiControlDataMapper : ParameterControlDataMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, PackedAsciiControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The Specified flag keeps a length that was absent from the control data from
            // resetting the current length to 0.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            // Unlike CreateViewModel, a null validator here leaves the existing one in place.
            var validator = this.CreateValidator(controlDataInfo.Validator);
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        public override PackedAsciiControlViewModel CreateViewModel(FdtPackedAsciiControlInfo layoutInfo)
        {
            var packedAsciiControlViewModel = new PackedAsciiControlViewModel();

            this.MapLayoutAttributes(packedAsciiControlViewModel, layoutInfo);

            packedAsciiControlViewModel.AutoSize = layoutInfo.AutoSize;
            packedAsciiControlViewModel.StringLength = layoutInfo.StringLength;

            // Both height and width are overridden, but only when an OverwriteSize element exists.
            if (layoutInfo.OverwriteSize != null)
            {
                packedAsciiControlViewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                packedAsciiControlViewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                packedAsciiControlViewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            // Assigned unconditionally, so the view model may end up with whatever CreateValidator
            // returns for a missing validator entry.
            packedAsciiControlViewModel.Validator = this.CreateValidator(layoutInfo.Validator);

            return packedAsciiControlViewModel;
        }
    }
}
