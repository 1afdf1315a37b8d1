using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    /// <summary>
    /// Process data page (TAG_IOCNTRL). So far it only holds its view model; the process data grid
    /// is not built yet.
    /// </summary>
    public class ProcessDataControl : FdtControl, IDtmUiArea<ProcessDataControlViewModel>
    {
        public ProcessDataControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ProcessDataControlViewModel viewModelElement)
        {
            ViewModelElement = viewModelElement;
        }

        public void ReleaseViewModelElement()
        {
            ViewModelElement = null;
        }
    }
}
