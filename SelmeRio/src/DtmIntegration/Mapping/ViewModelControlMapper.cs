/*
 * Base of the control mappers. It reports the layout and view-model types it handles, builds a
 * typed view model from a layout control, and applies runtime ControlData to an existing view
 * model. The explicit interface members cast untyped arguments to the generic types, so a
 * mismatched pair throws InvalidCastException. Derived mappers call MapLayoutAttributes from
 * CreateViewModel and call base MapControlData first. They also share CreateValidator, which turns
 * a ValidatorInfo into a numeric range validator or null.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using System;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    public abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> : IViewModelControlMapper
        where TLayoutInfo : FdtControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ControlViewModel
    {
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>
        /// Reports TLayoutInfo, the layout type this mapper accepts. ApplicationViewDataMapper
        /// selects mappers by the runtime type of each layout control.
        /// </summary>
        public Type LayoutType
        {
            get { return typeof(TLayoutInfo); }
        }

        public Type ViewModelType
        {
            get { return typeof(TViewModel); }
        }

        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // Enabled changes only when the attribute is present, so an update that omits it keeps
            // the current state.
            if (controlDataInfo.EnabledSpecified)
            {
                controlViewModel.Enabled = controlDataInfo.Enabled;
            }

            if (object.ReferenceEquals(null, controlDataInfo.Label) == false)
            {
                controlViewModel.Label = controlDataInfo.Label;
            }
        }

        ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            return this.CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
        {
            this.MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        /// <summary>
        /// Null stands for no validator. Callers keep their current validator in that case, and the
        /// same happens for any type string other than the two handled here.
        /// </summary>
        protected IValidator CreateValidator(ValidatorInfo validatorInfo)
        {
            if (object.ReferenceEquals(null, validatorInfo))
            {
                return null;
            }

            IValidator validator = null;
            if (validatorInfo.Type == "numericRange")
            {
                // Convert.ToInt64 returns 0 for a null string and throws FormatException for
                // non-numeric text. For example, min "-10" and max "250" give a signed range of
                // -10 to 250.
                var minimum = Convert.ToInt64(validatorInfo.Min);
                var maximum = Convert.ToInt64(validatorInfo.Max);
                validator = new ValidatorNumericRangeSigned(minimum, maximum);
            }
            else if (validatorInfo.Type == "numericRange_double")
            {
                // The layout XML writes fractions with a dot whatever the current culture.
                var minimum = Convert.ToDouble(validatorInfo.Min, System.Globalization.CultureInfo.InvariantCulture);
                // For example, "0.5" parses to 0.5 in any culture.
                var maximum = Convert.ToDouble(validatorInfo.Max, System.Globalization.CultureInfo.InvariantCulture);
                validator = new ValidatorNumericRangeDouble(minimum, maximum);
            }

            return validator;
        }

        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            controlViewModel.Tag = fdtControlInfo.Tag;
            // FdtControlInfo defaults Enabled to true, so a control without an enabled attribute
            // is editable.
            controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
            controlViewModel.Label = fdtControlInfo.Label;

            // Location is optional. Without it, the position properties keep the view model's
            // defaults.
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
