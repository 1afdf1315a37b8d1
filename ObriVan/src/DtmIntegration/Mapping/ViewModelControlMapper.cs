using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Base class for all control mappers (mapping <see cref="FdtControlInfo"/> and <see cref="ControlDataInfo"/> to <see cref="ControlViewModel"/>).
    /// </summary>
    /// <typeparam name="TLayoutInfo">The type of the <see cref="FdtControlInfo"/>.</typeparam>
    /// <typeparam name="TControlInfo">The type of the <see cref="ControlDataInfo"/>.</typeparam>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    public abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> : IViewModelControlMapper
        where TLayoutInfo : FdtControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ControlViewModel
    {
        /// <summary>
        /// Creates a new view model and assigns the constant values from the static screen layout.
        /// </summary>
        /// <param name="layoutInfo">The constant display layout for the control.</param>
        /// <returns>A new view model ready for data update</returns>
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>
        /// Updates the view model from the control data; only attributes present in the data are applied.
        /// </summary>
        /// <param name="controlDataInfo">The current data of the control.</param>
        /// <param name="controlViewModel">The control view model instance.</param>
        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            if (controlDataInfo.EnabledSpecified)
                controlViewModel.Enabled = controlDataInfo.Enabled;

            if (controlDataInfo.Label != null)
                controlViewModel.Label = controlDataInfo.Label;
        }

        ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            return CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
        {
            MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        /// <summary>
        /// Maps the layout attributes shared by all controls. A disabled layout entry becomes read-only.
        /// </summary>
        /// <param name="controlViewModel">The control view model.</param>
        /// <param name="fdtControlInfo">The control deserialized from the layout.</param>
        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            controlViewModel.Tag = fdtControlInfo.Tag;
            controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
            controlViewModel.Label = fdtControlInfo.Label;

            // Without a Location element, the view model keeps its default position.
            if (fdtControlInfo.Location != null)
            {
                controlViewModel.Column = fdtControlInfo.Location.Column;
                controlViewModel.LocationX = fdtControlInfo.Location.LocationX;
                controlViewModel.LocationY = fdtControlInfo.Location.LocationY;
                controlViewModel.NewRow = fdtControlInfo.Location.NewRow;
            }
        }
    }
}
