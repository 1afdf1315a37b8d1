/*
 * Base mapper for parameter controls. It extends the common layout mapping with tooltip and unit,
 * and it extends the common runtime mapping with value, unit, state flags, semantic error, tooltip
 * and visibility. Each runtime field is applied only when the control data carries it: strings
 * when they are non-null, and booleans when their Specified flag is set. A partial ControlData
 * update therefore leaves every other property as it was.
 */
namespace SelmeRio.DtmIntegration.Mapping
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel> : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        where TLayoutInfo : FdtParameterControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ParameterControlViewModel
    {
        public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // Enabled and Label are handled by the base class before the parameter-specific
            // fields.
            base.MapControlData(controlDataInfo, controlViewModel);

            if (object.ReferenceEquals(null, controlDataInfo.Value) == false)
            {
                // The value arrives as text and the view model converts it, so the mapper stays
                // independent of the parameter's data type.
                controlViewModel.ApplyValueFromString(controlDataInfo.Value);
            }

            if (object.ReferenceEquals(null, controlDataInfo.Unit) == false)
            {
                controlViewModel.Unit = controlDataInfo.Unit;
            }

            // Without the Specified check, a missing modified attribute would read as false and
            // clear a flag set by an earlier update.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            if (controlDataInfo.RefreshingSpecified)
            {
                controlViewModel.Refreshing = controlDataInfo.Refreshing;
            }

            if (controlDataInfo.AvailableSpecified)
            {
                controlViewModel.Available = controlDataInfo.Available;
            }

            if (object.ReferenceEquals(null, controlDataInfo.SemanticError) == false)
            {
                controlViewModel.SemanticError = controlDataInfo.SemanticError;
            }

            if (object.ReferenceEquals(null, controlDataInfo.Tooltip) == false)
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }

            if (controlDataInfo.VisibleSpecified)
            {
                controlViewModel.Visible = controlDataInfo.Visible;
            }
        }

        protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            base.MapLayoutAttributes(controlViewModel, fdtControlInfo);

            // Both are set unconditionally, so a layout without tooltip or unit attributes sets
            // them to null.
            controlViewModel.Tooltip = fdtControlInfo.Tooltip;
            controlViewModel.Unit = fdtControlInfo.Unit;
        }
    }
}
