/*
 * Maps a packed ASCII control in two stages. CreateViewModel builds the view model once from
 * layout data, including size, label-line and validator settings. MapControlData later applies
 * runtime control data on top of the base mapping, refreshing string length and validator.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;


namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    class PackedAsciiControlDataMapper : ParameterControlDataMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>
    {
        /// <summary>
        /// Used at runtime to set the control values
        /// </summary>
        public override void MapControlData(ControlDataInfo controlDataInfo, PackedAsciiControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // String length changes only when the runtime data marks it as specified; otherwise
            // the load-time length stays.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            var validator = this.CreateValidator(controlDataInfo.Validator);
            // A null validator from the runtime data keeps the one assigned at load time instead
            // of clearing it.
            if (!object.ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }


        /// <summary>
        /// Used at loadtime to craete the view model
        /// </summary>
        public override PackedAsciiControlViewModel CreateViewModel(FdtPackedAsciiControlInfo layoutInfo)
        {
            var controlViewModel = new PackedAsciiControlViewModel();

            this.MapLayoutAttributes(controlViewModel, layoutInfo);
            controlViewModel.AutoSize = layoutInfo.AutoSize;
            controlViewModel.StringLength = layoutInfo.StringLength;

            // Height and width, and label lines below, are overwritten only when the layout
            // supplies those optional elements; otherwise the view model keeps its own defaults.
            if (layoutInfo.OverwriteSize != null)
            {
                controlViewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                controlViewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }
            if (layoutInfo.OverwriteLabelLines != null)
            {
                controlViewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            // Unlike the runtime path, the validator is assigned here whatever CreateValidator
            // returns.
            controlViewModel.Validator = CreateValidator(layoutInfo.Validator);
            return controlViewModel;
        }
    }
}
