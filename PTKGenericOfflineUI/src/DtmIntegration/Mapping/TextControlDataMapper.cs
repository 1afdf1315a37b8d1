using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    /// <summary>
    ///     Represents the Mapper for a Edit Box control.
    /// </summary>
    internal class TextControlDataMapper : ParameterControlDataMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>
    {
        /// <summary>
        /// Maps the control data information to the control view model.
        /// </summary>
        /// <param name="controlDataInfo">The control data information.</param>
        /// <param name="viewModel">The view model.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, TextControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // StringLength is overwritten only when the control data actually carries the
            // attribute, so the length taken from the layout otherwise stays in force.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            // Mapping the validator entity to it's viewmodel
            var validator = this.CreateValidator(controlDataInfo.Validator);
            // A null validator from the control data leaves the layout's validator in place
            // instead of clearing it.
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        /// <summary>
        ///     Creates a view model instance for the edit box control.
        /// </summary>
        /// <param name="layoutInfo">The edit box layout information.</param>
        /// <returns> The <see cref="TextControlViewModel" />.</returns>
        public override TextControlViewModel CreateViewModel(FdtTextControlInfo layoutInfo)
        {
            var viewModel = new TextControlViewModel();

            // set editboxmapping
            this.MapLayoutAttributes(viewModel, layoutInfo);
            viewModel.AutoSize = layoutInfo.AutoSize;
            viewModel.StringLength = layoutInfo.StringLength;

            // The size and label-line overrides are optional elements. Without them the view model
            // keeps its own defaults.
            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            // Mapping the Text validator
            viewModel.Validator = this.CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
