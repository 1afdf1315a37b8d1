using ObriVan.DtmIntegration.Mapping;
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.Views.MonitoringView
{
    /// <summary>
    /// Mapper of <see cref="MonitoringControlXmlEntity"/> and <see cref="MonitoringControlViewModel"/>.
    /// </summary>
    public class MonitoringControlViewModelMapper :
        ViewModelControlMapper<MonitoringControlXmlEntity, ControlDataInfo, MonitoringControlViewModel>
    {
        /// <summary>
        /// Creation of <see cref="MonitoringControlViewModel"/> from <see cref="MonitoringControlXmlEntity"/>.
        /// </summary>
        /// <param name="layoutInfo">Xml entity that describes a control in a MonitoringView.</param>
        /// <returns>View model of the defined XML entity.</returns>
        public override MonitoringControlViewModel CreateViewModel(MonitoringControlXmlEntity layoutInfo)
        {
            // Only the layout attributes are mapped at creation. The value and the modified state
            // come later through MapControlData.
            var viewModel = new MonitoringControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            return viewModel;
        }

        /// <summary>
        /// Mapping of the <see cref="ControlDataInfo"/> to the <see cref="MonitoringControlViewModel"/>.
        /// </summary>
        /// <param name="controlDataInfo">Current data information of a control.</param>
        /// <param name="controlViewModel">View model that shall get the mapped data.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, MonitoringControlViewModel controlViewModel)
        {
            // Map basic attributes
            base.MapControlData(controlDataInfo, controlViewModel);

            // Map parameter specific control attributes
            if (controlDataInfo.ModifiedSpecified)
                controlViewModel.Modified = controlDataInfo.Modified;

            // Value is copied even when null. Modified changes only when the attribute was present
            // in the data.
            controlViewModel.Value = controlDataInfo.Value;
        }
    }
}
