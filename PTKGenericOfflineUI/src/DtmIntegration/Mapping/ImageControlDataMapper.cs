/*
 * Maps image control descriptions onto ImageControlViewModel. CreateViewModel builds the model
 * from the layout info, and MapControlData later overlays control data on it. The overlay writes
 * only the fields the data actually carries, so absent values keep what creation set.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    #region Public Classes

    internal class ImageControlDataMapper : ViewModelControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>
    {
        #region Public Methods

        public override void MapControlData(ControlDataInfo controlDataInfo, ImageControlViewModel viewModel)
        {
            // The base mapping runs first, and the image fields below are applied after it.
            base.MapControlData(controlDataInfo, viewModel);

            // Height and Width are guarded by their Specified flags, so an omitted size leaves the
            // current one in place; ImagePath and ResourceId are guarded by a null check instead.
            if (controlDataInfo.HeightSpecified)
            {
                viewModel.Height = controlDataInfo.Height;
            }

            if (!object.ReferenceEquals(null, controlDataInfo.ImagePath))
            {
                viewModel.ImagePath = controlDataInfo.ImagePath;
            }

            if (!object.ReferenceEquals(null, controlDataInfo.ResourceId))
            {
                viewModel.ResourceId = controlDataInfo.ResourceId;
            }

            if (controlDataInfo.WidthSpecified)
            {
                viewModel.Width = controlDataInfo.Width;
            }

        }

        public override ImageControlViewModel CreateViewModel(FdtImageControlInfo fdtImageControlInfo)
        {
            var viewModel = new ImageControlViewModel();

            // The shared layout attributes are set before the image-specific values.
            MapLayoutAttributes(viewModel, fdtImageControlInfo);

            viewModel.ActionId = fdtImageControlInfo.ActionId;
            viewModel.Height = fdtImageControlInfo.Height;
            viewModel.ImagePath = fdtImageControlInfo.ImagePath;
            viewModel.ResourceId = fdtImageControlInfo.ResourceId;
            viewModel.Width = fdtImageControlInfo.Width;

            return viewModel;
        }

        #endregion
    }

    #endregion
}
