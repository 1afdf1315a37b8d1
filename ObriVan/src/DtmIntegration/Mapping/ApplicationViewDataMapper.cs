/*
 * Turns a view layout into its view model through a typed base class. Calls through the
 * non-generic interface are passed on to the typed CreateViewModel. MapFdtControls builds the
 * view's control view models with the control mappers found by layout type, and copies the area's
 * tooltip setting onto the parameter controls.
 */
using System.Collections.Generic;
using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Typed base of the application view mappers; the controls of a view are created through the
    /// control mappers of the <see cref="ViewModelMapper"/>.
    /// </summary>
    public abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper
        where TLayoutInfo : ViewLayoutInfo
        where TViewModel : ApplicationViewBaseViewModel
    {
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }

        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);

        /// <summary>
        /// A mapper found by its layout's exact type receives a matching layout here; any other
        /// layout type throws InvalidCastException at the cast.
        /// </summary>
        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            return CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        /// <summary>
        /// Creates the view models of the view's controls; controls without a registered mapper are
        /// left out.
        /// </summary>
        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var controlViewModels = new List<ControlViewModel>();
            // A null FdtControls array counts as empty, so the view still gets an empty control
            // list.
            foreach (FdtControlInfo fdtControlInfo in viewLayoutInfo.FdtControls ?? new FdtControlInfo[0])
            {
                // The lookup matches the exact runtime type, so a subclass of a registered layout
                // type finds no mapper and is skipped.
                IViewModelControlMapper controlMapper = ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
                if (controlMapper == null)
                    continue;

                ControlViewModel controlViewModel = controlMapper.CreateViewModel(fdtControlInfo);
                var parameterControlViewModel = controlViewModel as ParameterControlViewModel;
                if (parameterControlViewModel != null)
                    parameterControlViewModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                controlViewModels.Add(controlViewModel);
            }
            // The controls are handed over once, after the loop, in layout order.
            applicationViewViewModel.SetControls(controlViewModels);
        }
    }
}
