/*
 * Builds combo box view models from layout XML entities and later refreshes them from control
 * data. CreateViewModel first applies the inherited layout mapping, then applies width and
 * label-line overrides only when those override elements were present, and finally fills the
 * choices. MapControlData runs the inherited mapping before it touches the choices. Both paths
 * share CreateChoices, which turns each caption and tag pair into a ChoiceViewModel.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using System.Collections.Generic;
    using CustomScreenInterface;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SelmeRio.DtmIntegration.XmlEntities;

    internal class ComboBoxControlDataMapper : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
    {
        public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
        {
            var comboBoxControlViewModel = new ComboBoxControlViewModel();

            this.MapLayoutAttributes(comboBoxControlViewModel, fdtComboBoxControlInfo);

            // Only the width is taken from OverwriteSize; its height is not applied to combo
            // boxes.
            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                comboBoxControlViewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
            }

            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                comboBoxControlViewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }

            // A null result means no choice collection was given, so SetChoices is skipped; an
            // empty collection still produces an empty list that is passed on.
            var choices = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choices))
            {
                comboBoxControlViewModel.SetChoices(choices);
            }

            return comboBoxControlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The choices are replaced only when the control data carries its own collection;
            // otherwise this method leaves the current choices alone.
            var choices = CreateChoices(controlDataInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }
        }

        /// <summary>
        /// Returns null rather than an empty list for a missing collection, so callers can tell
        /// "not given" apart from "zero choices"; the order of the choices is kept.
        /// </summary>
        private static IList<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            var result = new List<ChoiceViewModel>();
            foreach (var choiceInfo in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choiceViewModel = new ChoiceViewModel { Caption = choiceInfo.Caption, Tag = choiceInfo.Tag };
                result.Add(choiceViewModel);
            }
            return result;
        }
    }
}
