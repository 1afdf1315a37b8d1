/*
 * Wraps a choice view model for a combo box, copying its caption into DisplayValue and its tag
 * into DataValue once, at construction.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.Views.Configuration
{
    public class ComboBoxDataItem
    {
        public ChoiceViewModel ChoiceViewModel { get; private set; }

        public string DisplayValue { get; set; }

        public string DataValue { get; set; }

        public ComboBoxDataItem(ChoiceViewModel choiceViewModel)
        {
            this.ChoiceViewModel = choiceViewModel;
            this.DisplayValue = choiceViewModel.Caption;
            this.DataValue = choiceViewModel.Tag;
        }

        /// <summary>
        /// Gets String Representation Of The Object
        /// </summary>
        /// <returns>String Representation Of The Object</returns>
        public override string ToString()
        {
            // Reads the caption from the wrapped choice rather than from DisplayValue, so later
            // edits to DisplayValue do not change this text.
            return this.ChoiceViewModel.Caption;
        }
    }
}
