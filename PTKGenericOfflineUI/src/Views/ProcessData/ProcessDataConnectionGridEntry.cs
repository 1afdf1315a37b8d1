/*
 * Binds one TreeGridView row to a ProcessDataConnectionGridEntryViewModel in both directions. From
 * model to grid, AttachViewModelElement fills the cells through UpdateProperty and then follows
 * PropertyChanged, rebuilding the combo and numeric cells from the model's lists and limits. From
 * grid to model, the AddTo overloads hook the shared grid's dirty-state and end-edit events, and
 * UpdateCellEntry copies an edited value into the model and then hands it to ApplyValueFromString
 * through DispatchValue. An entry needs AddTo for its grid events and AttachViewModelElement
 * before any edit, because the edit path reads ViewModelElement on both the current row and this
 * one.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTKGenericCommonUI.Controls.IPAddressCell;
using PTKGenericCommonUI.Controls.NumericUpDownCell;
using PTKGenericCommonUI.Controls.TreeGridView;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.Properties;
using PTKGenericOfflineUI.views.ProcessData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    /// <summary>
    /// A tree grid row for one connection. Column 0 is Selected, 1 Connection, 2 TransportType, 3
    /// RPI and 4 Mode.
    /// </summary>
    internal class ProcessDataConnectionGridEntry : TreeGridNode, IDtmUiArea<ProcessDataConnectionGridEntryViewModel>, IDtmUiArea
    {
        private ParameterState parameterState;
        /// <summary>
        /// Set per row, and true only while the checkbox branch of the dirty-state handler is
        /// running.
        /// </summary>
        private bool isCheckboxCellIsEditing;

        /// <summary>
        /// Null until AttachViewModelElement runs and again after ReleaseViewModelElement. The edit
        /// handlers dereference it without a check.
        /// </summary>
        public ProcessDataConnectionGridEntryViewModel ViewModelElement { get; private set; }

        public ProcessDataConnectionGridEntry()
        {
        }

        public ProcessDataConnectionGridEntry(TreeGridView view) : base(view)
        {
        }

        public ProcessDataConnectionGridEntry AddTo(TreeGridView view)
        {
            // The subscriptions below go through ParentTreeGrid, so they come after the node is
            // added. Calling AddTo again on the same entry attaches a second pair of handlers.
            view.Nodes.Add(this);
            // Every entry subscribes to the shared grid's events. Each handler therefore checks
            // that the current node is itself before acting.
            this.ParentTreeGrid.CurrentCellDirtyStateChanged += new EventHandler(ParentTreeGrid_CurrentCellDirtyStateChanged);
            this.ParentTreeGrid.CellEndEdit += new DataGridViewCellEventHandler(ParentTreeGrid_CellEndEdit);
            return this;
        }

        /// <summary>
        /// The argument e is not read, and both callers pass null. Each branch writes the editor's
        /// EditedFormattedValue into the model first, then stores it as text in the cell, then
        /// dispatches. The cell is matched by reference against the current node's cells, so at
        /// most one branch applies.
        /// </summary>
        private void UpdateCellEntry(DataGridViewCell cell, DataGridViewCellEventArgs e)
        {
            ProcessDataConnectionGridEntry currentEntry = this.ParentTreeGrid.CurrentNode as ProcessDataConnectionGridEntry;
            // Only the entry whose Tag matches the current node acts, so one edit is not applied
            // once per row.
            if (currentEntry != null && currentEntry.ViewModelElement.Tag == this.ViewModelElement.Tag)
            {
                if (cell == this.ParentTreeGrid.CurrentNode.Cells[2])
                {
                    object transportType = currentEntry.Cells[2].EditedFormattedValue;
                    currentEntry.ViewModelElement.TransportType = transportType.ToString();
                    cell.Value = transportType.ToString();
                    DispatchValue(this.ParentTreeGrid.CurrentNode.Cells[2].Value.ToString());
                }
                if (cell == this.ParentTreeGrid.CurrentNode.Cells[3])
                {
                    object rpi = currentEntry.Cells[3].EditedFormattedValue;
                    // RPI must be set before DispatchValue, because Validate parses the RPI
                    // property and not the passed string. For example, typing "3" sets RPI to "3"
                    // and fails the 4..500 range, so RevertRequested makes UpdateProperty put
                    // PrevRPI back into this cell.
                    currentEntry.ViewModelElement.RPI = rpi.ToString();
                    cell.Value = rpi.ToString();
                    DispatchValue(this.ParentTreeGrid.CurrentNode.Cells[3].Value.ToString());
                }
                if (cell == this.ParentTreeGrid.CurrentNode.Cells[4])
                {
                    object mode = currentEntry.Cells[4].EditedFormattedValue;
                    currentEntry.ViewModelElement.Mode = mode.ToString();
                    cell.Value = mode.ToString();
                    DispatchValue(this.ParentTreeGrid.CurrentNode.Cells[4].Value.ToString());
                }
                if (cell == this.ParentTreeGrid.CurrentNode.Cells[0])
                {
                    object selected = currentEntry.Cells[0].EditedFormattedValue;
                    // The checkbox's formatted value is compared as text, so only "true" in any
                    // letter case selects the row.
                    currentEntry.ViewModelElement.Selected = selected.ToString().ToLower() == "true";
                    // The cell now holds text such as "True", not the bool that UpdateProperty
                    // writes.
                    cell.Value = selected.ToString();
                    DispatchValue(this.ParentTreeGrid.CurrentNode.Cells[0].Value.ToString());
                }
            }
        }

        private void ParentTreeGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The checkbox changes take effect at once, without waiting for the cell to lose
            // focus. The flag guards against re-entry, because CommitEdit and UpdateCellEntry can
            // raise this event again while it runs.
            if (this.ParentTreeGrid.IsCurrentCellDirty && this.ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell) && !isCheckboxCellIsEditing)
            {
                isCheckboxCellIsEditing = true;
                ProcessDataConnectionGridEntry currentEntry = this.ParentTreeGrid.CurrentNode as ProcessDataConnectionGridEntry;
                // The current node is assumed to be a connection entry here, because currentEntry
                // is used without a null check.
                if (this.ParentTreeGrid.CurrentCell == this.ParentTreeGrid.CurrentNode.Cells[0])
                {
                    object selected = currentEntry.Cells[0].EditedFormattedValue;
                    currentEntry.ViewModelElement.Selected = selected.ToString().ToLower() == "true";
                    this.ParentTreeGrid.CurrentCell.Value = selected.ToString();
                    DispatchValue(this.ParentTreeGrid.CurrentNode.Cells[0].Value.ToString());
                }
                // Committing pushes the checkbox state into the cell and may raise this event
                // again. The flag makes that nested call skip this branch.
                this.ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                // The Tag-checked path then runs for the current cell. For the matching row it
                // writes and dispatches the Selected value again.
                UpdateCellEntry(this.ParentTreeGrid.CurrentCell, null);
                isCheckboxCellIsEditing = false;
            }

            // Numeric and combo cells are committed on every dirty change, so their value is
            // current when CellEndEdit reads it.
            if (this.ParentTreeGrid.CurrentCell.GetType() == typeof(NumericUpDownCell) || this.ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
            {
                this.ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        public ProcessDataConnectionGridEntry AddTo(TreeGridNode node)
        {
            // This is the nested form of AddTo. It places the entry under a parent row and hooks
            // the same two grid events as the top-level overload.
            node.Nodes.Add(this);
            this.ParentTreeGrid.CurrentCellDirtyStateChanged += new EventHandler(ParentTreeGrid_CurrentCellDirtyStateChanged);
            this.ParentTreeGrid.CellEndEdit += new DataGridViewCellEventHandler(ParentTreeGrid_CellEndEdit);
            return this;
        }

        private void ParentTreeGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // This reads the grid's current cell instead of the row and column in e, so it relies
            // on the ended cell still being current.
            UpdateCellEntry(this.ParentTreeGrid.CurrentCell, null);
        }

        private bool UpdateOnCellDirty()
        {
            return !(this.ParentTreeGrid.CurrentCell is NumericUpDownCell) && !(this.ParentTreeGrid.CurrentCell is IPAddressCell);
        }

        public ParameterState ParameterState
        {
            get { return this.parameterState; }
            set { this.parameterState = value; }
        }

        private Bitmap GetStateIcon(ParameterState state)
        {
            // Any state that no case below lists keeps this transparent icon.
            Bitmap icon = ImageLibrary.Instance.Transparent;
            switch (state)
            {
                case ParameterState.Normal:
                    icon = ImageLibrary.Instance.Transparent;
                    break;
                case ParameterState.Modified:
                    icon = ImageLibrary.Instance.Modified;
                    break;
                case ParameterState.Invalid:
                    icon = ImageLibrary.Instance.Invalid;
                    break;
                case ParameterState.Dynamic:
                    icon = ImageLibrary.Instance.Dynamic;
                    break;
                case ParameterState.Insecure:
                    icon = ImageLibrary.Instance.Insecure;
                    break;
            }
            return icon;
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                // A new delegate built from the same method and target compares equal, so this
                // removes the handler that AttachViewModelElement added. Calling this again when
                // no model is attached does nothing.
                this.ViewModelElement.PropertyChanged -= new PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
                this.ViewModelElement = null;
            }
        }

        public void AttachViewModelElement(ProcessDataConnectionGridEntryViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                // The null check comes before the release, so a rejected call leaves the current
                // binding in place.
                throw new ArgumentNullException("viewModelElement");
            }

            // Unhooking the previous view model first ensures the row reacts to only one model.
            ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            // A null name refreshes all cells before the subscription starts.
            UpdateProperty(null);
            this.ViewModelElement.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
        }

        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name from the model triggers the same full refresh that
            // attaching does.
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            // For example, null or "" refreshes every block below, while "Mode" refreshes only the
            // Mode cell.
            bool updateAll = string.IsNullOrEmpty(propertyName);

            if (updateAll || propertyName == "EntryType")
            {
                Bitmap entryImage = ImageLibrary.Instance.Transparent;
                // Entry types other than a group or a structured parameter show the transparent
                // image.
                if (this.ViewModelElement.EntryType == ParameterEntryType.ParameterGroup)
                {
                    entryImage = Properties.Resources.ParameterGroup;
                }
                else if (this.ViewModelElement.EntryType == ParameterEntryType.StruturedParameter)
                {
                    entryImage = Properties.Resources.ParameterStruct;
                }
                this.Image = null;
                this.Image = entryImage;
            }

            if (updateAll || propertyName == "Selected")
            {
                this.Cells[0].Value = this.ViewModelElement.Selected;
            }

            if (updateAll || propertyName == "Connection")
            {
                this.Cells[1].Style.Padding = new Padding(0);
                this.Cells[1].Value = this.ViewModelElement.Connection;
            }

            if (updateAll || propertyName == "TransportType")
            {
                // When the list is null or empty, column 2 keeps its current cell and value, and
                // the new TransportType is not shown.
                if (this.ViewModelElement.TransportTypeEnum != null && this.ViewModelElement.TransportTypeEnum.Count > 0)
                {
                    DataGridViewComboBoxCell transportTypeCell = GetListCell(this.ViewModelElement.TransportTypeEnum);
                    // The whole cell object is replaced, because the list of choices is fixed when
                    // the cell is built.
                    this.Cells[2] = transportTypeCell;
                    // The value is set after the swap, because the replacement cell starts empty.
                    this.Cells[2].Value = this.ViewModelElement.TransportType;
                }
            }

            if (updateAll || propertyName == "RPI")
            {
                // The numeric cell is rebuilt on each RPI change, so it always carries the model's
                // current min, max and step.
                this.Cells[3] = GetNumericUpDownEditor(this.ViewModelElement.RPI);
                this.Cells[3].Value = this.ViewModelElement.RPI;
            }

            if (updateAll || propertyName == "Mode")
            {
                // Column 4 follows the same rule as column 2: an empty or null ModeEnum leaves the
                // cell untouched.
                if (this.ViewModelElement.ModeEnum != null && this.ViewModelElement.ModeEnum.Count > 0)
                {
                    DataGridViewComboBoxCell modeCell = GetListCell(this.ViewModelElement.ModeEnum);
                    this.Cells[4] = modeCell;
                    this.Cells[4].Value = this.ViewModelElement.Mode;
                }
            }

            if (updateAll || propertyName == "Visible")
            {
                // This hides or shows the whole row, not a single cell.
                this.Visible = this.ViewModelElement.Visible;
            }

            // This is not covered by updateAll. It only runs when the view model raises
            // RevertRequested, and it puts the last accepted RPI back.
            if (propertyName == "RevertRequested")
            {
                this.Cells[3].Value = this.ViewModelElement.PrevRPI;
            }
        }

        private NumericUpDownCell GetNumericUpDownEditor(string value)
        {
            // The maximum, minimum and step are copied from the view model before the value is
            // assigned. With the defaults that gives 500, 4 and 1.
            NumericUpDownCell numericCell = new NumericUpDownCell();
            numericCell.Maximum = this.ViewModelElement.MaxRPIValue;
            numericCell.Minimum = this.ViewModelElement.MinRPIValue;
            numericCell.ChangeInterval = this.ViewModelElement.RPIChangeInterval;
            try
            {
                if (value != null)
                {
                    numericCell.Value = value;
                }
                else
                {
                    // A null value becomes "0", which is below the default minimum of 4. Any
                    // exception from the assignment is only traced.
                    numericCell.Value = "0";
                }
            }
            catch (Exception ex)
            {
                // After a traced failure the cell is still returned with its limits, but without
                // the requested value.
                Trace.WriteLine(ex.Message);
            }
            return numericCell;
        }

        private DataGridViewComboBoxCell GetListCell(List<string> choiceValues)
        {
            // The cell starts with a drop-down button. A null list leaves it that way, and the
            // callers pass only non-empty lists.
            DataGridViewComboBoxCell listCell = new DataGridViewComboBoxCell();
            listCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            try
            {
                if (choiceValues != null)
                {
                    foreach (string choice in choiceValues)
                    {
                        // The items are plain strings. For ModeEnum that gives two items,
                        // "POINT2POINT" and "MULTICAST".
                        listCell.Items.Add(choice);
                        listCell.DisplayMember = "DisplayValue";
                        listCell.ValueMember = "DataValue";
                        // Because this runs inside the loop, the style changes to Nothing as soon
                        // as one item has been added, and the member names are set again on each
                        // pass.
                        listCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part-way through returns the cell with the items added so far.
                Trace.WriteLine(ex.Message);
            }
            return listCell;
        }

        /// <summary>
        /// This dispatches to the current node's view model. The value string is ignored there,
        /// because Validate reads RPI.
        /// </summary>
        private void DispatchValue(string value)
        {
            (this.ParentTreeGrid.CurrentNode as ProcessDataConnectionGridEntry).ViewModelElement.ApplyValueFromString(value);
        }
    }
}
