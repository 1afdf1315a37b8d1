/*
 * Adds the value, unit, state and tooltip fields shared by all parameter controls on top of the
 * base enabled and label mapping. During an update each field is copied only when the data carries
 * it: strings when non-null, booleans when their matching Specified flag is set. A partial update
 * therefore leaves the other properties unchanged. The layout mapping instead always assigns
 * tooltip and unit from the layout entity.
 */
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel> : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        where TLayoutInfo : FdtParameterControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : SydaRio.DtmManager.DtmUi.ViewModel.ParameterControlViewModel
    {
        public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // enabled, label
            base.MapControlData(controlDataInfo, controlViewModel);

            // value
            if (!object.ReferenceEquals(null, controlDataInfo.Value))
            {
                // The value arrives as text and the view model parses it; an empty string is
                // non-null and so is still applied.
                controlViewModel.ApplyValueFromString(controlDataInfo.Value);
            }

            // unit
            if (!object.ReferenceEquals(null, controlDataInfo.Unit))
            {
                controlViewModel.Unit = controlDataInfo.Unit;
            }

            // modified
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            // refreshing
            if (controlDataInfo.RefreshingSpecified)
            {
                controlViewModel.Refreshing = controlDataInfo.Refreshing;
            }

            // available
            if (controlDataInfo.AvailableSpecified)
            {
                controlViewModel.Available = controlDataInfo.Available;
            }

            // semantic error
            if (!object.ReferenceEquals(null, controlDataInfo.SemanticError))
            {
                controlViewModel.SemanticError = controlDataInfo.SemanticError;
            }

            // tooltip
            if (!object.ReferenceEquals(null, controlDataInfo.Tooltip))
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }

            // visible
            if (controlDataInfo.VisibleSpecified)
            {
                controlViewModel.Visible = controlDataInfo.Visible;
            }
        }

        /// <summary>
        /// The base call runs first and sets tag, read-only state, label and location. Tooltip and
        /// unit are then assigned even when null, so a layout without them sets them to null.
        /// </summary>
        protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            base.MapLayoutAttributes(controlViewModel, fdtControlInfo);

            controlViewModel.Tooltip = fdtControlInfo.Tooltip;
            controlViewModel.Unit = fdtControlInfo.Unit;
        }
    }
}
