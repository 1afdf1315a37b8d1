using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    public class ProcessDataControlViewModelMapper : ViewModelControlMapper<ProcessDataControlXmlEntity, ControlDataInfo, ProcessDataControlViewModel>
    {
        /// <summary>
        ///     Creates a view model.
        /// </summary>
        /// <param name="layoutInfo">The control layout information.</param>
        /// <returns>A new view model control.</returns>
        public override ProcessDataControlViewModel CreateViewModel(ProcessDataControlXmlEntity layoutInfo)
        {
            var model = new ProcessDataControlViewModel();

            MapLayoutAttributes(model, layoutInfo);
            return model;
        }

        /// <summary>
        /// Maps the control data.
        /// </summary>
        /// <param name="controlDataInfo">The control data information.</param>
        /// <param name="controlViewModel">The control view model.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, ProcessDataControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // The value is read before Modified is applied and assigned last, so a setter reacting
            // to Value already sees the new Modified flag.
            string value = controlDataInfo.Value;

            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            controlViewModel.Value = value;
        }
    }
}
