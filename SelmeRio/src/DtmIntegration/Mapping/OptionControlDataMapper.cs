/*
 * Builds option control view models from FdtOptionControlInfo layout entities. It applies the
 * inherited layout mapping, a label-line override when present, and the choices from the layout.
 * Unlike the combo box mapper, it takes no size override and does not override MapControlData, so
 * later refreshes use only the inherited mapping.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using System.Collections.Generic;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    using SelmeRio.DtmIntegration.XmlEntities;

    internal class OptionControlDataMapper : ParameterControlDataMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>
    {
        public override OptionControlViewModel CreateViewModel(FdtOptionControlInfo fdtOptionControlInfo)
        {
            var optionControlViewModel = new OptionControlViewModel();

            this.MapLayoutAttributes(optionControlViewModel, fdtOptionControlInfo);

            // The override is applied only when its element was present; otherwise the value from
            // the layout mapping stays.
            if (fdtOptionControlInfo.OverwriteLabelLines != null)
            {
                optionControlViewModel.LabelLines = fdtOptionControlInfo.OverwriteLabelLines.LabelLines;
            }

            var choices = CreateChoices(fdtOptionControlInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choices))
            {
                optionControlViewModel.SetChoices(choices);
            }

            return optionControlViewModel;
        }

        /// <summary>
        /// Returns null for a missing collection so that SetChoices is skipped; otherwise returns
        /// one ChoiceViewModel per entry, in the same order.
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
