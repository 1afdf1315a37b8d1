/*
 * Turns parsed layout entities into UI view models. Each concrete mapper implements the typed
 * CreateViewModel. The explicit interface member lets callers that hold only an
 * IApplicationViewDataMapper reach it by casting the layout. Subclasses share the ViewModelMapper
 * registry passed in at construction. They use MapFdtControls to fill a view's control list,
 * looking up a control mapper for each control by its runtime type.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    public abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper where TLayoutInfo : ViewLayoutInfo where TViewModel : ApplicationViewBaseViewModel
    {
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            this.ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo,
                                                       ApplicationAreaInfo applicationAreaInfo);

        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(
            ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // The cast throws InvalidCastException if the layout is not a TLayoutInfo, so this
            // mapper must be registered only for that layout type.
            return CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            List<ControlViewModel> controlViewModels = new List<ControlViewModel>();
            foreach (FdtControlInfo fdtControlInfo in viewLayoutInfo.FdtControls)
            {
                ControlViewModel controlViewModel = MapFdtControl(fdtControlInfo);

                // Controls with no registered mapper come back null and are left out of the list.
                if (controlViewModel != null)
                {
                    var parameterControlViewModel = controlViewModel as ParameterControlViewModel;
                    if (parameterControlViewModel != null)
                    {
                        // Only parameter controls take the area-wide icon tooltip setting.
                        parameterControlViewModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                    }
                    controlViewModels.Add(controlViewModel);
                }
            }
            applicationViewViewModel.SetControls(controlViewModels);
        }
        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel controlViewModel = null;
            // The lookup uses the exact runtime type of the layout entry, and a null result means
            // no mapper is known for it.
            IViewModelControlMapper controlMapper = this.ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
            if (controlMapper != null)
            {
                controlViewModel = controlMapper.CreateViewModel(fdtControlInfo);
            }
            return controlViewModel;
        }
    }
}
