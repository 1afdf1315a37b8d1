using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.Views.Configuration;
using PTKGenericOfflineUI.views.Configuration;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.views.Configuration
{
    public class ConfigurationControlViewModelMapper : ViewModelControlMapper<ConfigurationControlXmlEntity, ControlDataInfo, ConfigurationControlViewModel>
    {
        /// <summary>
        ///     Creates a view model.
        /// </summary>
        /// <param name="layoutInfo">The control layout information.</param>
        /// <returns>A configuration control.</returns>
        public override ConfigurationControlViewModel CreateViewModel(ConfigurationControlXmlEntity layoutInfo)
        {
            var model = new ConfigurationControlViewModel();

            MapLayoutAttributes(model, layoutInfo);
            return model;
        }

        /// <summary>
        ///     Maps the control data.
        /// </summary>
        /// <param name="controlDataInfo">The control data information.</param>
        /// <param name="controlViewModel">The control view model.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, ConfigurationControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Modified is assigned only when it was specified, while Value is always overwritten,
            // even with null when the attribute is absent.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            controlViewModel.Value = controlDataInfo.Value;
        }
    }
}
