/*
 * Builds combo-box view models from their layout entity and later refreshes them from runtime
 * control data. CreateViewModel runs once per control: the inherited layout mapping sets tag,
 * read-only state, label, location, tooltip and unit, then the optional width and label-line
 * overrides and the first choice list are applied. MapControlData runs on each data update, first
 * through the shared parameter mapping and then replacing the choices when the update carries a
 * choice collection.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Collections.Generic;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    internal class ComboBoxControlDataMapper : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
    {
        public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
        {
            ComboBoxControlViewModel viewModel = new ComboBoxControlViewModel();

            MapLayoutAttributes(viewModel, fdtComboBoxControlInfo);

            // width
            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                
                viewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
            }

            // lines
            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }

            // choices
            List<ChoiceViewModel> choices = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            // A null list means there was no choice collection, so the view model's choices stay
            // as they are; an empty collection still gives an empty list, which is passed on.
            if (!object.ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
        {
            // enabled, label value, unit, modified
            base.MapControlData(controlDataInfo, viewModel);

            // choices
            List<ChoiceViewModel> choices = CreateChoices(controlDataInfo.ChoiceCollection);
            if (!object.ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }
        }

        /// <summary>
        /// Copies caption and tag of each choice in input order; for example, two choices in give
        /// two view models out.
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (object.ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> choices = new List<ChoiceViewModel>();
            foreach (ChoiceInfo choice in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choiceViewModel = new ChoiceViewModel
                {
                    Caption = choice.Caption,
                    Tag = choice.Tag
                };

                choices.Add(choiceViewModel);
            }

            return choices;
        }
    }
}
