/*
 * Validates a user label typed for a process data grid entry. The rules apply only when the
 * entry's parent is a ProcessDataControlViewModel: the label must be non-empty, shaped like an
 * identifier, free of repeated underscores and unique among entries of the same direction, and
 * ErrorMessage gives the reason for a rejection.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.Views.ProcessData;
using System;
using System.Text.RegularExpressions;

namespace PTKGenericOfflineUI.Helpers
{
    public class ValidatorProcessDataEntry : IValidator
    {
        private string errorText;

        private readonly ProcessDataGridEntryViewModel viewModel;
        /// <summary>
        /// Accepts 2 to 32 characters that start with a letter or underscore and end in a letter or
        /// digit, or else a single letter; for example "_a1" passes, while "a_" and "_" fail.
        /// </summary>
        private readonly Regex allowedRegEx = new Regex(@"^([_a-zA-Z][a-zA-Z0-9_]{0,30}[a-zA-Z0-9])$|^[a-zA-Z]{1}$", RegexOptions.Compiled);
        /// <summary>
        /// Matches two or more consecutive underscores, so "a__b" passes the allowed pattern but is
        /// rejected here.
        /// </summary>
        private readonly Regex disAllowedRegEx = new Regex(@"_{2,}", RegexOptions.Compiled);
        #region Constructor
        public ValidatorProcessDataEntry(ProcessDataGridEntryViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.errorText = string.Empty;
        }
        #endregion

        #region IValidator Implementation
        public string ErrorMessage
        {
            get { return errorText; }
        }

        public bool IsValid(string parameterValue)
        {
            if (this.viewModel == null)
            {
                throw new Exception("View Model not set for the Validator!");
            }


            ProcessDataControlViewModel controlModel = viewModel.Parent as ProcessDataControlViewModel;
            // For any other parent type no rule runs, and every value, even an empty one, is
            // valid.
            if (controlModel != null)
            {
                if(string.IsNullOrEmpty(parameterValue))
                {
                    errorText = "Empty User label is not allowed";
                    return false;
                }

                bool match;

                match = allowedRegEx.IsMatch(parameterValue);

                if (!match)
                {
                    errorText = "The User label contains special Characters which are not allowed";
                    return false;
                }

                match = disAllowedRegEx.IsMatch(parameterValue);
                if (match)
                {
                    errorText = "The User label contains two \'_\' Characters which is not allowed";
                    return false;
                }

                // check if the change value is valid
                foreach (ProcessDataGridEntryViewModel model in controlModel.ChildModels)
                {
                    // The match ignores case, skips the entry being edited by its Tag and counts
                    // only entries with the same IsInput, so an input "Speed" clashes with an
                    // input "speed" but not with an output one.
                    if (model.Tag != viewModel.Tag && (model.IsInput == viewModel.IsInput) && string.Compare(model.UserDefinedLabel, parameterValue, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.errorText = "This user label is already assigned to another entry. Please correct!";
                        return false;
                    }
                }

            }

            return true;
        }
        #endregion
    }
}
