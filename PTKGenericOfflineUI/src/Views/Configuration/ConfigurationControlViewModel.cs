using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.Views.Configuration;

namespace PTKGenericOfflineUI.views.Configuration
{
    /// <summary>
    /// Configuration control whose value is kept as a plain string, with child grid entries shown
    /// beneath it.
    /// </summary>
    public class ConfigurationControlViewModel : TypedParameterControlViewModel<string>
    {
        private Collection<ConfigurationGridEntryViewModel> childModels;

        public Collection<ConfigurationGridEntryViewModel> ChildModels
        {
            get { return childModels; }
        }

        /// <summary>
        /// A null list is ignored and keeps the current children; otherwise the entries are copied
        /// into a new collection, become children of this control (their edits come back through
        /// ApplyValueFromString) and ChildModels change notification is raised.
        /// </summary>
        public void AssignChildModels(System.Collections.Generic.IList<ConfigurationGridEntryViewModel> viewModels)
        {
            if (viewModels != null)
            {
                var list = new System.Collections.Generic.List<ConfigurationGridEntryViewModel>(viewModels);
                var collection = new Collection<ConfigurationGridEntryViewModel>(list);
                list.ForEach(child => child.Parent = this);
                SetProperty(ref childModels, collection, PropertyNames.ChildModels);
            }
        }

        /// <summary>
        /// String conversion is the identity in both directions, since the value type is already
        /// string.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            this.Value = value;
        }

        public override string ConvertValueToString()
        {
            return this.Value;
        }

        internal static class PropertyNames
        {
            public const string ChildModels = "ChildModels";
        }
    }
}
