/*
 * Turns the XML layout of a bit-enumerated control into a BitEnumeratedControlViewModel and later
 * applies runtime control data to it. CreateViewModel copies the layout attributes, the optional
 * label lines and the layout validator, then adds one BitEnumeratorViewModel for each listed bit
 * entry. MapControlData runs the base mapping first, then lets the data override the semantic
 * error flag and the validator.
 */
namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    internal class BitEnumeratedControlDataMapper :
        ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var bitEnumeratedControlViewModel = new BitEnumeratedControlViewModel();
            MapLayoutAttributes(bitEnumeratedControlViewModel, fdtBitEnumeratedControlInfo);

            // When no OverwriteLabelLines element is present, LabelLines keeps the view model's
            // own default.
            if (fdtBitEnumeratedControlInfo.OverwriteLabelLines != null)
            {
                bitEnumeratedControlViewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }

            bitEnumeratedControlViewModel.Validator = CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // Requires BitEnumeratorList and its BitEnumerators array to be present; both are
            // dereferenced without a check, and a null throws NullReferenceException. The list is
            // presized to the entry count.
            var bitEnumeratorViewModels = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Length);

            foreach (var bitEnumerator in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                var bitEnumeratorViewModel = new BitEnumeratorViewModel()
                {
                    Label = bitEnumerator.Label,
                    Tooltip = bitEnumerator.Tooltip,
                    Value = bitEnumerator.Value
                };

                bitEnumeratorViewModels.Add(bitEnumeratorViewModel);
            }

            // Hands over the whole list in one call, keeping the entries in XML order.
            bitEnumeratedControlViewModel.SetBitEnumerators(bitEnumeratorViewModels);
            return bitEnumeratedControlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // Writes SemanticError only when the data carries a flag; otherwise the view model
            // keeps its previous value.
            if (!ReferenceEquals(null, controlDataInfo.InconsistentFlag))
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            // A validator supplied with the data replaces the one set in CreateViewModel; when
            // CreateValidator yields null, the layout validator stays in place.
            var validator = CreateValidator(controlDataInfo.Validator);
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }
    }
}
