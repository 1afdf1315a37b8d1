/*
 * Maps a bit-enumerated control in two stages. CreateViewModel copies the common layout
 * attributes, applies an optional label-line override and the layout validator, and then adds one
 * BitEnumeratorViewModel per layout bit entry in document order. MapControlData later applies
 * runtime data on top of the parameter-level mapping. It lets the inconsistent flag replace the
 * semantic error, and it swaps the validator only when the control data carries a recognised one.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    internal class BitEnumeratedControlDataMapper : ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var controlViewModel = new BitEnumeratedControlViewModel();
            this.MapLayoutAttributes(controlViewModel, fdtBitEnumeratedControlInfo);

            // Without an override element, LabelLines keeps the view model's own default.
            if (fdtBitEnumeratedControlInfo.OverwriteLabelLines != null)
            {
                controlViewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }

            // CreateValidator gives null when the layout has no validator or names an unknown
            // type.
            controlViewModel.Validator = this.CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // The layout must contain a BitEnumeratorList, because a missing list makes this line
            // throw. Capacity is the entry count, for example three bit entries give three view
            // models.
            var viewModels = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Length);
            foreach (var bitEnumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                var bitEnumeratorViewModel = new BitEnumeratorViewModel
                                                 {
                                                     Label = bitEnumeratorInfo.Label,
                                                     Tooltip = bitEnumeratorInfo.Tooltip,
                                                     Value = bitEnumeratorInfo.Value
                                                 };
                viewModels.Add(bitEnumeratorViewModel);
            }

            controlViewModel.SetBitEnumerators(viewModels);

            return controlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            // Base mapping runs first so the inconsistent flag below can overwrite the
            // SemanticError the base may have set from the semanticError attribute.
            base.MapControlData(controlDataInfo, viewModel);

            if (object.ReferenceEquals(null, controlDataInfo.InconsistentFlag) == false)
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            var validator = this.CreateValidator(controlDataInfo.Validator);
            // An absent or unrecognised validator keeps the validator set at creation time.
            if (object.ReferenceEquals(null, validator) == false)
            {
                viewModel.Validator = validator;
            }
        }
    }
}
