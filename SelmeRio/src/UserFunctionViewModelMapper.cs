/*
 * Maps a user-function layout to a view model with the common layout attributes. On runtime
 * updates, it applies the base enabled and label mapping and takes the assembly path from the
 * control data's value.
 */
namespace SelmeRio
{
    using DtmIntegration.Mapping;
    using DtmIntegration.XmlEntities;

    public class UserFunctionViewModelMapper : ViewModelControlMapper<UserFunctionControlXmlEntity, ControlDataInfo, UserFunctionViewModel>
    {
        public override UserFunctionViewModel CreateViewModel(UserFunctionControlXmlEntity layoutInfo)
        {
            var viewModel = new UserFunctionViewModel();
            this.MapLayoutAttributes(viewModel, layoutInfo);
            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, UserFunctionViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Set unconditionally, so ControlData without a value attribute sets AssemblyPath to
            // null.
            controlViewModel.AssemblyPath = controlDataInfo.Value;
        }
    }
}
