using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    internal class ButtonControlDataMapper : ViewModelControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>
    {
        public override ButtonControlViewModel CreateViewModel(FdtButtonControlInfo fdtButtonControlInfo)
        {
            var viewModel = new ButtonControlViewModel();

            // Map layout properties
            MapLayoutAttributes(viewModel, fdtButtonControlInfo);

            // Map action ID
            viewModel.ActionId = fdtButtonControlInfo.ActionId;

            // By default a button should be enabled if the 'ReadOnly' attribute is not set.
            // If it is set then the button should be disabled.
            viewModel.Enabled = !viewModel.ReadOnly;

            // Tooltip
            viewModel.Tooltip = fdtButtonControlInfo.Tooltip;

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ButtonControlViewModel controlViewModel)
        {
            // Apply common layout attributes
            base.MapControlData(controlDataInfo, controlViewModel);

            // Map tooltip
            if (!object.ReferenceEquals(null, controlDataInfo.Tooltip))
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }
        }
    }
}
