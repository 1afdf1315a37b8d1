using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.Views.MonitoringView
{
    /// <summary>
    /// View model of a monitoring control: the monitored value as text, with the parameter states
    /// (Modified ...) of a <see cref="ParameterControlViewModel"/>.
    /// </summary>
    public class MonitoringControlViewModel : TypedParameterControlViewModel<string>
    {
    }
}
