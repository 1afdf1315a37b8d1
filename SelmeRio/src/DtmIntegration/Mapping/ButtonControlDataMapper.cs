/*
 * Maps a button layout to a view model whose action id and tooltip come from the layout. Runtime
 * control data can later change the enabled state and label through the base class and replace the
 * tooltip here.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    internal class ButtonControlDataMapper : ViewModelControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>
    {
        public override ButtonControlViewModel CreateViewModel(FdtButtonControlInfo fdtButtonControlInfo)
        {
            var viewModel = new ButtonControlViewModel();

            this.MapLayoutAttributes(viewModel, fdtButtonControlInfo);

            viewModel.ActionId = fdtButtonControlInfo.ActionId;
            // MapLayoutAttributes sets ReadOnly to the inverse of the layout's enabled attribute,
            // so enabled="false" yields a disabled button.
            viewModel.Enabled = !viewModel.ReadOnly;
            viewModel.Tooltip = fdtButtonControlInfo.Tooltip;

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ButtonControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Only a present tooltip attribute replaces the layout tooltip.
            if (object.ReferenceEquals(null, controlDataInfo.Tooltip) == false)
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }
        }
    }
}
