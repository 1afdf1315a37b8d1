/*
 * Builds an OptionControlViewModel from an option control description by copying its layout
 * attributes, the optional label line override and the list of choices. Each choice becomes a
 * ChoiceViewModel holding a caption and a tag.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Collections.Generic;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    #region Public Classes

    internal class OptionControlDataMapper : ParameterControlDataMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>
    {
        #region Public Methods

        public override OptionControlViewModel CreateViewModel(FdtOptionControlInfo fdtOptionControlInfo)
        {
            var viewModel = new OptionControlViewModel();

            MapLayoutAttributes(viewModel, fdtOptionControlInfo);

            // map overwrite label lines if it exists
            if (fdtOptionControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtOptionControlInfo.OverwriteLabelLines.LabelLines;
            }

            // With no choice collection, CreateChoices returns null and SetChoices is skipped, so
            // the model keeps its own choices; an empty collection still calls SetChoices with an
            // empty list.
            var choices = CreateChoices(fdtOptionControlInfo.ChoiceCollection);

            if (!object.ReferenceEquals(null, choices))
            {
                viewModel.SetChoices(choices);
            }

            return viewModel;
        }

        #endregion

        #region Private Methods

        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (object.ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            var result = new List<ChoiceViewModel>();
            // The order of the source choices is kept, and duplicate captions or tags are copied
            // as they are, without any check.
            foreach (var choiceInfo in choiceCollectionInfo.Choices)
            {
                var choice = new ChoiceViewModel()
                {
                    Caption = choiceInfo.Caption,
                    Tag = choiceInfo.Tag
                };
                result.Add(choice);
            }

            return result;
        }

        #endregion

    }

    #endregion

}
