/*
 * Defines the identification control's XML entity and the mapper that turns it into an
 * IdentityControlViewModel. CreateViewModel copies only the layout attributes. MapControlData then
 * applies the base data mapping, the optional modified flag and the identity value.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.ResourceAccess;
using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.views
{
    /// <summary>
    /// Adds no members; the distinct type lets GenericViewInfo map PTKIdentificationView elements
    /// to it and lets a mapper be chosen for it.
    /// </summary>
    public class IdentityControlXmlEntity:FdtControlInfo
    {
    }

    public class IdentityControlViewModelMapper: ViewModelControlMapper<IdentityControlXmlEntity, ControlDataInfo, IdentityControlViewModel>
    {
        public override IdentityControlViewModel CreateViewModel(IdentityControlXmlEntity layoutInfo)
        {
            var viewModel = new IdentityControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);
            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, IdentityControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Modified is copied only when the data marks it as specified; otherwise the view
            // model keeps its previous state.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }
            // Copied unconditionally, so a data record without a value replaces the shown identity
            // with that missing value.
            controlViewModel.IdentityValue = controlDataInfo.Value;
        }
    }
}
