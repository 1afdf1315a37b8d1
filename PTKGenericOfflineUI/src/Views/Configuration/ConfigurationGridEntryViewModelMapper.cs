using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.Views.Configuration;
using PTKGenericOfflineUI.views.Configuration;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.Views.Configuration
{
    /// <summary>
    ///     Represents the Mapper for the View Model Mapper for a Configuration control grid row.
    /// </summary>
    public class ConfigurationGridEntryViewModelMapper : ViewModelControlMapper<ConfigurationControlXmlEntity, ControlDataInfo, ConfigurationGridEntryViewModel>
    {
        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="layoutInfo">The information about the Control.</param>
        /// <returns>Returns the fully created configuration grid entry view model.</returns>
        public override ConfigurationGridEntryViewModel CreateViewModel(ConfigurationControlXmlEntity layoutInfo)
        {
            var model = new ConfigurationGridEntryViewModel();

            MapLayoutAttributes(model, layoutInfo);
            return model;
        }

        /// <summary>
        /// Maps control data info to control viewmodel
        /// </summary>
        /// <param name="controlDataInfo">info to be mapped</param>
        /// <param name="controlViewModel">target viewmodel</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, ConfigurationGridEntryViewModel controlViewModel)
        {
            // The base mapping runs first so the Modified and Value assignments below are the last
            // to write those members.
            base.MapControlData(controlDataInfo, controlViewModel);
   
            // Modified is copied only when the attribute was present in the XML; otherwise the
            // view model keeps its previous flag rather than being reset to false.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            controlViewModel.Value = controlDataInfo.Value;
        }
    }
}
