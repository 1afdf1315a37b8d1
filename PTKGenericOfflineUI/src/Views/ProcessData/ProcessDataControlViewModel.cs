using System.Collections.Generic;
using System.Collections.ObjectModel;

using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.views.ProcessData;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    /// <summary>
    ///     Represents the View model for a Process data control.
    /// </summary>
    public class ProcessDataControlViewModel : TypedParameterControlViewModel<string>
    {
        /// <summary>
        ///     Represents a collection of Child View Models
        /// </summary>
        private Collection<ProcessDataGridEntryViewModel> childModels;

        /// <summary>
        ///     Represents a collection of Connection Child View Models
        /// </summary>
        private Collection<ProcessDataConnectionGridEntryViewModel> connectionChildModels;

        /// <summary>
        ///     True, if Selected values should be displayed else False
        /// </summary>
        private bool selectedValuesFiltered;

        /// <summary>
        /// Gets the child models. 
        /// </summary>
        public Collection<ProcessDataGridEntryViewModel> ChildModels
        {
            // Null until AssignChildModels has received a non-null list.
            get
            {
                return this.childModels;
            }
        }

        /// <summary>
        /// Gets the connection child models. 
        /// </summary>
        public Collection<ProcessDataConnectionGridEntryViewModel> ConnectionChildModels
        {
            get
            {
                return this.connectionChildModels;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether only selected values should be filtered and
        /// displayed.
        /// </summary>
        public bool SelectedValuesFiltered
        {
            get
            {
                return this.selectedValuesFiltered;
            }

            set
            {
                // The field is stored before the loop, so the value is kept even if childModels is
                // still null and the loop then throws.
                this.selectedValuesFiltered = value;

                // set selected values either visible or not according to display all
                foreach (var childModel in this.childModels)
                {
                    // Selected rows are never touched and stay as they are. Only unselected rows
                    // follow the flag, becoming hidden when it is true.
                    if (!childModel.Selected)
                    {
                        childModel.Visible = !value;
                    }
                }
            }
        }

        /// <summary>
        ///     Assigns the child models.
        /// </summary>
        /// <param name="viewModels">The view models.</param>
        /// <param name="connectionViewModels">The connection view models.</param>
        public void AssignChildModels(IList<ProcessDataGridEntryViewModel> viewModels, IList<ProcessDataConnectionGridEntryViewModel> connectionViewModels)
        {
            // A null argument leaves the current collection unchanged rather than clearing it. The
            // input is copied into a new list, so later changes to the caller's list do not reach
            // the view model.
            if (viewModels != null)
            {
                var collectionList = new List<ProcessDataGridEntryViewModel>(viewModels);
                var collection = new Collection<ProcessDataGridEntryViewModel>(collectionList);
                this.SetProperty(ref this.childModels, collection, PropertyNames.ChildModels);
            }

            if (connectionViewModels != null)
            {
                var collectionList = new List<ProcessDataConnectionGridEntryViewModel>(connectionViewModels);
                var collection = new Collection<ProcessDataConnectionGridEntryViewModel>(collectionList);
                this.SetProperty(ref this.connectionChildModels, collection, PropertyNames.ConnectionChildModels);
            }
        }

        /// <summary>
        ///     Applies the Value
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            // The string is stored unchanged, with no parsing or validation, and
            // ConvertValueToString returns it as is.
            base.Value = value;
        }

        /// <summary>
        /// Converts the Value to the appropriate string representation
        /// </summary>
        public override string ConvertValueToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Defines the names of the properties of the current class for use in the <see
        /// cref="CustomControlViewModel.SetProperty{T}(ref T,T,string)"/> method.
        /// </summary>
        /// <remarks>This class is required to avoid compiler warnings/errors.</remarks>
        public static class PropertyNames
        {
            /// <summary>Contains the name of the <see cref="ChildModels"/> property.</summary>
            public const string ChildModels = "ChildModels";

            /// <summary>
            ///     Contains the name of the <see cref="SelectedValuesFiltered"/> property.
            /// </summary>
            public const string SelectedValuesFiltered = "SelectedValuesFiltered";

            /// <summary>
            ///     Contains the name of the <see cref="ConnectionChildModels"/> property.
            /// </summary>
            public const string ConnectionChildModels = "ConnectionChildModels";
        }
    }
}
