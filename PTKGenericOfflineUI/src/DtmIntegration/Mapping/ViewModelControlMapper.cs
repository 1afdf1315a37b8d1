using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using System;


namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    /// <summary>
    /// Base class for all control mapper classes (mapping <see cref="FdtControlInfo"/> to <see cref="ControlViewModel"/>).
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
        /// <returns>A new programming view model ready for data update</returns>
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>
        /// Gets the type of the XML layout entity which is responsible
        /// for mapping at runtime.
        /// </summary>
        /// <value>The type of the XML layout entity.</value>
        public Type LayoutType
        {
            // Used to find this mapper by layout entity type at runtime.
            get { return typeof(TLayoutInfo); }
        }

        /// <summary>
        /// Gets the type of the view model which is responsible
        /// for mapping at runtime.
        /// </summary>
        /// <value>The type of the view model.</value>
        public Type ViewModelType
        {
            // The runtime lookup by view model type relies on this exact type.
            get { return typeof(TViewModel); }
        }

        /// <summary>
        /// Updates the view model values from the XML configuration.
        /// </summary>
        /// <param name="controlDataInfo">The XML configuration for the control.</param>
        /// <param name="controlViewModel">The control view model instance.</param>
        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // enabled
            if (controlDataInfo.EnabledSpecified)
            {
                controlViewModel.Enabled = controlDataInfo.Enabled;
            }

            // label
            if (!object.ReferenceEquals(null, controlDataInfo.Label))
            {
                controlViewModel.Label = controlDataInfo.Label;
            }
        }

        SydaRio.DtmManager.DtmUi.ViewModel.ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            // The cast throws InvalidCastException if the registry sends a layout entity of a
            // different type.
            return CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, SydaRio.DtmManager.DtmUi.ViewModel.ControlViewModel controlViewModel)
        {
            // Both casts throw if the data or view model does not match this mapper's generic
            // types.
            MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        /// <summary>
        /// Creates a view model validator from the given configuration data. The return value
        /// may be null if no validator shall be created.
        /// </summary>
        /// <param name="validatorInfo">The configuration data.</param>
        /// <returns>The validator or null.</returns>
        protected SydaRio.DtmManager.DtmUi.ViewModel.IValidator CreateValidator(ValidatorInfo validatorInfo)
        {
            // early exit
            if (object.ReferenceEquals(null, validatorInfo))
            {
                return null;
            }

            // create validator view model
            SydaRio.DtmManager.DtmUi.ViewModel.IValidator validator = null;
            // Type matching is exact and case-sensitive. An unknown type returns null, so no
            // validation is applied.
            if (validatorInfo.Type == "numericRange")
            {
                // Convert.ToInt64 turns a null Min or Max into 0, throws FormatException on
                // non-numeric text and OverflowException outside the long range. It uses the
                // current culture.
                long minValue = Convert.ToInt64(validatorInfo.Min);
                long maxValue = Convert.ToInt64(validatorInfo.Max);
                validator = new SydaRio.DtmManager.DtmUi.ViewModel.ValidatorNumericRangeSigned(minValue, maxValue);
            }
            else if (validatorInfo.Type == "numericRange_double")
            {
                // The layout XML writes fractions with a dot whatever the current culture.
                double minValue = Convert.ToDouble(validatorInfo.Min, System.Globalization.CultureInfo.InvariantCulture);
                double maxValue = Convert.ToDouble(validatorInfo.Max, System.Globalization.CultureInfo.InvariantCulture);
                validator = new SydaRio.DtmManager.DtmUi.ViewModel.ValidatorNumericRangeDouble(minValue, maxValue);
            }

            return validator;
        }

        /// <summary>
        /// Maps the standard layout attributes, which are shared among all control widgets.
        /// </summary>
        /// <param name="controlViewModel">The control view model.</param>
        /// <param name="fdtControlInfo">The fdt control deserialized from configuration xml file.</param>
        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            controlViewModel.Tag = fdtControlInfo.Tag;
            // A disabled layout entry becomes read-only, which is separate from the runtime
            // Enabled flag set in MapControlData.
            controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
            controlViewModel.Label = fdtControlInfo.Label;

            // Without a Location element, the view model keeps its default position values.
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
