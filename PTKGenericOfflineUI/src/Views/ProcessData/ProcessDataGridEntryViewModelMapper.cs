/*
 * Maps a process data grid entry: its view model is built from layout attributes only, and runtime
 * control data later sets its value and, when specified, its modified flag.
 */
using PTKGenericOfflineUI.DtmIntegration.Mapping;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    public class ProcessDataGridEntryViewModelMapper : ViewModelControlMapper<ProcessDataControlXmlEntity, ControlDataInfo, ProcessDataGridEntryViewModel>
    {
        public override ProcessDataGridEntryViewModel CreateViewModel(ProcessDataControlXmlEntity layoutInfo)
        {
            var controlViewModel = new ProcessDataGridEntryViewModel();
            this.MapLayoutAttributes(controlViewModel, layoutInfo);
            return controlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ProcessDataGridEntryViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Modified is taken over only when the data marks it as specified, whereas Value is
            // overwritten on every call with whatever the data holds.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            controlViewModel.Value = controlDataInfo.Value;
        }
    }
}
