/*
 * Builds the application area of the shared DtmUiViewModel from a deserialized layout, then pushes
 * control data into it. CreateApplicationAreaViewModel picks a view mapper by the runtime type of
 * each view layout and stores the resulting area on ViewModel. MapControlData then finds the
 * controls in that area by tag and updates each one through the control mapper registered for its
 * view model type. Both mapper lookups are built on first use, and MapControlData reads
 * ViewModel.ApplicationArea, so CreateApplicationAreaViewModel must run first.
 */
using System;
using System.Collections.Generic;
using ObriVan.DtmIntegration.XmlEntities;
using ObriVan.Views.MonitoringView;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Builds the application area of the view model from the deserialized layout and maps control
    /// data onto its controls.
    /// </summary>
    public class ViewModelMapper
    {
        /// <summary>
        /// Both lookups stay null until their property is first read.
        /// </summary>
        private ControlMappersLookup _controlMappers;
        private ApplicationViewMappersLookup _applicationViewMappers;

        public ViewModelMapper(DtmUiViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public ControlMappersLookup ControlMappers
        {
            get
            {
                // The lookup is built once with three control mappers; later reads return the same
                // instance.
                if (_controlMappers == null)
                {
                    _controlMappers = new ControlMappersLookup();
                    _controlMappers.AddControlMapper(new CaptionControlDataMapper());
                    _controlMappers.AddControlMapper(new StaticTextControlDataMapper());
                    _controlMappers.AddControlMapper(new MonitoringControlViewModelMapper());
                }
                return _controlMappers;
            }
        }

        public ApplicationViewMappersLookup ApplicationViewMappers
        {
            get
            {
                if (_applicationViewMappers == null)
                {
                    _applicationViewMappers = new ApplicationViewMappersLookup();
                    // The generic view mapper is given this mapper.
                    _applicationViewMappers.AddApplicationViewMapper(new GenericApplicationViewMapper(this));
                }
                return _applicationViewMappers;
            }
        }

        protected DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Replaces ViewModel.ApplicationArea; views without a registered mapper are left out.
        /// </summary>
        public void CreateApplicationAreaViewModel(ApplicationAreaInfo applicationAreaInfo)
        {
            if (applicationAreaInfo == null)
                throw new ArgumentNullException("applicationAreaInfo");

            var viewModels = new List<ApplicationViewBaseViewModel>();
            // A layout without any application view element gives an empty area instead of
            // throwing.
            foreach (ViewLayoutInfo applicationView in applicationAreaInfo.ApplicationViews ?? new ViewLayoutInfo[0])
            {
                // The lookup key is the runtime type, e.g. GenericViewInfo for a GenericView
                // element; when the lookup returns null, that view is left out.
                IApplicationViewDataMapper dataMapper = ApplicationViewMappers.GetByLayoutType(applicationView.GetType());
                if (dataMapper != null)
                    viewModels.Add(dataMapper.CreateViewModel(applicationView, applicationAreaInfo));
            }

            var applicationAreaViewModel = new ApplicationAreaViewModel { EnableIconTooltip = applicationAreaInfo.EnableIconTooltip };
            applicationAreaViewModel.SetApplicationViews(viewModels);
            // The new area replaces the previous one as a whole.
            ViewModel.ApplicationArea = applicationAreaViewModel;
        }

        /// <summary>
        /// Maps each data entry onto every control with its tag; tags without a control are ignored.
        /// CreateApplicationAreaViewModel must have run before.
        /// </summary>
        public void MapControlData(ControlDataInfo[] controlDataInfos)
        {
            if (controlDataInfos == null)
                throw new ArgumentNullException("controlDataInfos");

            foreach (ControlDataInfo controlDataInfo in controlDataInfos)
            {
                // Several controls can share one tag, and each of them gets the same data entry; a
                // tag with no control matches nothing.
                foreach (ControlViewModel controlViewModel in ViewModel.ApplicationArea.FindControlsByTag(controlDataInfo.Tag))
                {
                    // The mapper is chosen by the control view model's runtime type; when none is
                    // found, the control keeps its current values.
                    IViewModelControlMapper controlMapper = ControlMappers.GetByViewModelType(controlViewModel.GetType());
                    if (controlMapper != null)
                        controlMapper.MapControlData(controlDataInfo, controlViewModel);
                }
            }
        }
    }
}
