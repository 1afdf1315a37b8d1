/*
 * Builds view models for application views and their controls from parsed layout data. The
 * non-generic interface method casts the untyped layout to TLayoutInfo and forwards it to the
 * typed abstract CreateViewModel that derived mappers implement. MapFdtControls walks the layout's
 * controls in order and asks the shared ViewModelMapper's control mappers for one that matches
 * each control's runtime type. It drops controls that no mapper handles, copies the area's
 * icon-tooltip flag onto parameter controls, and hands the resulting list to the view model in one
 * call.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    public abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper
        where TLayoutInfo : ViewLayoutInfo
        where TViewModel : ApplicationViewBaseViewModel
    {
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);

        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            this.ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }

        /// <summary>
        /// A layout that is not a TLayoutInfo throws InvalidCastException here, while null passes
        /// the cast unchanged.
        /// </summary>
        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(
            ViewLayoutInfo layoutInfo,
            ApplicationAreaInfo applicationAreaInfo)
        {
            return this.CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        protected void MapFdtControls(
            ApplicationViewViewModel applicationViewViewModel,
            GenericViewInfo viewLayoutInfo, 
            ApplicationAreaInfo applicationAreaInfo)
        {
            var controlViewModels = new List<ControlViewModel>();
            // The list keeps the layout's order, so controls reach SetControls in the order they
            // appear in the XML.
            foreach (var fdtControlInfo in viewLayoutInfo.FdtControls)
            {
                var controlViewModel = this.MapFdtControl(fdtControlInfo);

                // A control kind with no registered mapper is skipped without error, and the view
                // shows the remaining controls.
                if (controlViewModel != null)
                {
                    var viewModelParameter = controlViewModel as ParameterControlViewModel;
                    if (viewModelParameter != null)
                    {
                        // The flag comes from the application area, so all parameter controls in
                        // one view share the same setting.
                        viewModelParameter.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                    }

                    controlViewModels.Add(controlViewModel);
                }
            }

            applicationViewViewModel.SetControls(controlViewModels);
        }

        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel controlViewModel = null;

            // The lookup uses the runtime type, so a derived layout class such as
            // FdtPackedAsciiControlInfo needs its own mapper entry and does not fall back to its
            // base type's mapper.
            var mapper = this.ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
            if (mapper != null)
            {
                controlViewModel = mapper.CreateViewModel(fdtControlInfo);
            }

            return controlViewModel;
        }
    }
}
