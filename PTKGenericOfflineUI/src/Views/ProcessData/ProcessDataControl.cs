/*
 * Builds the process data page from the XML in its view model's Value. The first non-empty value
 * is parsed into Par elements. These become connection and value row view models, each bound to a
 * grid row, and are handed back to the view model as its children. Later values only refresh the
 * Modified flags of rows whose Par carries that attribute. The value grid's check box cells are
 * committed at once, so each selection change reaches its row view model immediately. The check
 * box above the grid switches the view model's filter of selected values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTKGenericCommonUI.Controls.TreeGridView;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.views.ProcessData;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    /// <summary>
    /// Process data page (TAG_IOCNTRL): the connections (used, name, transport type, RPI, mode)
    /// above the process data values (name, data type, state, user label, selected). The value is
    /// an IOScanning element; a Par with an RPI is a connection, any other Par a value (Type Input
    /// or Output). The row view models are children of the control's view model, so their edits
    /// come back through its ApplyValueFromString and reach the DTM.
    /// </summary>
    public class ProcessDataControl : FdtControl, IDtmUiArea<ProcessDataControlViewModel>
    {
        /// <summary>
        /// Upper grid with one row per connection Par; its tree column is read-only, while the
        /// other columns are left editable.
        /// </summary>
        private readonly TreeGridView connectionGrid = new TreeGridView();
        private readonly ProcessDataGrid valueGrid = new ProcessDataGrid();
        /// <summary>
        /// Checked from the start, so the page opens unfiltered. It is set in the initializer
        /// before the handler is attached, so no filter change is raised here.
        /// </summary>
        private readonly CheckBox showAllValues = new CheckBox { Text = "Show all values", Checked = true, Dock = DockStyle.Top };
        /// <summary>
        /// Set once the first value has been turned into rows. Until then, and during CreateRows
        /// itself, cell changes in the value grid are ignored; after that, values only update
        /// Modified flags.
        /// </summary>
        private bool rowsCreated;

        public ProcessDataControl()
        {
            Dock = DockStyle.Fill;
            connectionGrid.Columns.AddRange(new DataGridViewColumn[]
            {
                new DataGridViewCheckBoxColumn { HeaderText = "Used" },
                new TreeGridColumn { HeaderText = "Connection", ReadOnly = true },
                new DataGridViewTextBoxColumn { HeaderText = "Transport Type" },
                new DataGridViewTextBoxColumn { HeaderText = "RPI (ms)" },
                new DataGridViewTextBoxColumn { HeaderText = "Mode" }
            });
            connectionGrid.Dock = DockStyle.Top;
            connectionGrid.Height = 110;
            connectionGrid.RowHeadersVisible = false;
            connectionGrid.ShowLines = false;
            connectionGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            connectionGrid.BackgroundColor = System.Drawing.Color.White;
            valueGrid.Dock = DockStyle.Fill;
            valueGrid.CurrentCellDirtyStateChanged += HandleValueGridCurrentCellDirtyStateChanged;
            valueGrid.CellValueChanged += HandleValueGridCellValueChanged;
            showAllValues.CheckedChanged += HandleShowAllValuesCheckedChanged;
            // Docking is laid out in reverse of the order controls are added. Adding the Fill grid
            // first and the Top grid last puts the connection grid at the very top, the check box
            // under it and the value grid in the remaining space.
            Controls.Add(valueGrid);
            Controls.Add(showAllValues);
            Controls.Add(connectionGrid);
        }

        public ProcessDataControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ProcessDataControlViewModel viewModelElement)
        {
            // Detaches from any previous view model first so its PropertyChanged no longer reaches
            // this control.
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            // Builds the rows at once if the new view model already holds a value; otherwise they
            // follow its first Value change.
            UpdateRows();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                UpdateRows();
            }
        }

        /// <summary>
        /// The first value creates the rows; a later one (the DTM's answer to an edit, the offline
        /// data after Apply) sets the Modified flag of the rows whose Par it holds.
        /// </summary>
        private void UpdateRows()
        {
            // A null or empty value carries no Pars, so nothing is built or flagged yet and
            // rowsCreated stays false.
            if (string.IsNullOrEmpty(ViewModelElement.Value))
            {
                return;
            }

            // DescendantsAndSelf also counts the root when it is itself a Par. Pars at any depth
            // are collected in document order, which becomes the row order.
            List<XElement> pars = XElement.Parse(ViewModelElement.Value).DescendantsAndSelf(ParameterBufferConstants.PARAMETER_XMLNODE).ToList();
            if (!rowsCreated)
            {
                CreateRows(pars);
                rowsCreated = true;
                return;
            }

            // Value rows and connection rows are searched together, since a Par id can name either
            // kind.
            var rowModels = ViewModelElement.ChildModels.Cast<ParameterControlViewModel>().Concat(ViewModelElement.ConnectionChildModels);
            // Pars without a Modified attribute are skipped, so their rows keep the flag they had;
            // a Par with Modified="0" clears it.
            foreach (XElement par in pars.Where(p => p.Attribute(ParameterBufferConstants.PARAMETER_MODIFIED) != null))
            {
                // Every row whose Tag equals the Par id is updated, so duplicate ids update all
                // matching rows.
                foreach (ParameterControlViewModel model in rowModels.Where(m => m.Tag == (string)par.Attribute(ParameterBufferConstants.PARAMETER_ID)))
                {
                    model.Modified = IsSet(par, ParameterBufferConstants.PARAMETER_MODIFIED);
                }
            }
        }

        private void CreateRows(List<XElement> pars)
        {
            var values = new List<ProcessDataGridEntryViewModel>();
            var connections = new List<ProcessDataConnectionGridEntryViewModel>();
            foreach (XElement par in pars)
            {
                // The RPI attribute alone decides the kind: present means a connection row, absent
                // means a value row.
                if (par.Attribute(ParameterBufferConstants.CIP_RPI) != null)
                {
                    var connection = new ProcessDataConnectionGridEntryViewModel
                    {
                        Tag = (string)par.Attribute(ParameterBufferConstants.PARAMETER_ID),
                        Connection = (string)par.Attribute(ParameterBufferConstants.CIP_CONNECTION_STRING),
                        TransportType = (string)par.Attribute(ParameterBufferConstants.CIP_TRANSPORT_TYPE),
                        Mode = (string)par.Attribute(ParameterBufferConstants.CIP_MODE),
                        Selected = IsSet(par, ParameterBufferConstants.CIP_PARAMETER_IS_SELECTED),
                        Modified = IsSet(par, ParameterBufferConstants.PARAMETER_MODIFIED),
                        Parent = ViewModelElement
                    };
                    // PrevRPI is what a refused RPI reverts to.
                    connection.RPI = connection.PrevRPI = (string)par.Attribute(ParameterBufferConstants.CIP_RPI);
                    connections.Add(connection);
                    // The row is created for the connection grid, added to it and bound to its
                    // view model in one chain.
                    new ProcessDataConnectionGridEntry(connectionGrid).AddTo(connectionGrid).AttachViewModelElement(connection);
                }
                else
                {
                    var value = new ProcessDataGridEntryViewModel
                    {
                        Tag = (string)par.Attribute(ParameterBufferConstants.PARAMETER_ID),
                        Label = (string)par.Attribute(ParameterBufferConstants.PARAMETER_NAME),
                        DataTypeName = (string)par.Attribute(ParameterBufferConstants.CIP_PARAMETER_DATA_TYPE),
                        ParameterDescription = (string)par.Attribute(ParameterBufferConstants.PARAMETER_DESCRIPTION),
                        IsInput = (string)par.Attribute(ParameterBufferConstants.CIP_PARAMETER_TYPE) != "Output",
                        IsPTK = IsSet(par, ParameterBufferConstants.CIP_PARAMETER_ISPTK),
                        Selected = IsSet(par, ParameterBufferConstants.PARAMETER_SELECTED_XMLNODE),
                        UserDefinedLabel = (string)par.Attribute(ParameterBufferConstants.PARAMETER_USERLABEL) ?? string.Empty,
                        Modified = IsSet(par, ParameterBufferConstants.PARAMETER_MODIFIED),
                        Parent = ViewModelElement
                    };
                    // The row's editable value starts out as the stored user label.
                    value.Value = value.UserDefinedLabel;
                    values.Add(value);
                    ProcessDataGridEntry row = new ProcessDataGridEntry(valueGrid).AddTo(valueGrid);
                    row.AttachViewModelElement(value);
                    // Written after binding while rowsCreated is still false, so
                    // HandleValueGridCellValueChanged ignores it and nothing is sent back.
                    row.Cells[ProcessDataViewConstants.ColumnSelected].Value = value.Selected;
                }
            }

            // Makes the new rows children of the view model. UpdateRows later finds them again
            // through ChildModels and ConnectionChildModels.
            ViewModelElement.AssignChildModels(values, connections);
        }

        /// <summary>
        /// "1" or "true" in any letter case counts as set. A missing attribute, "0", "yes" or any
        /// other text does not.
        /// </summary>
        private static bool IsSet(XElement par, string attribute)
        {
            string flag = (string)par.Attribute(attribute);
            return flag == "1" || string.Equals(flag, "true", StringComparison.OrdinalIgnoreCase);
        }

        private void HandleValueGridCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A selection check box takes effect at once, not when the cell is left.
            if (valueGrid.IsCurrentCellDirty && valueGrid.CurrentCell is DataGridViewCheckBoxCell)
            {
                // Committing makes CellValueChanged fire now rather than when the cell loses
                // focus.
                valueGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>Selecting or deselecting a valid value sends it with its new IsSelected.</summary>
        private void HandleValueGridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row. Only the Selected column is acted on, and only after
            // the rows exist.
            if (rowsCreated && e.RowIndex >= 0 && valueGrid.Columns[e.ColumnIndex].Name == ProcessDataViewConstants.ColumnSelected)
            {
                ProcessDataGridEntryViewModel value = ((ProcessDataGridEntry)valueGrid.Rows[e.RowIndex]).ViewModelElement;
                // Anything but a boxed true, including null, counts as deselected.
                value.Selected = true.Equals(valueGrid[e.ColumnIndex, e.RowIndex].Value);
                value.NotifyParentAboutValidity(value.Valid);
            }
        }

        private void HandleShowAllValuesCheckedChanged(object sender, EventArgs e)
        {
            // The current row cannot be hidden.
            valueGrid.CurrentCell = null;
            // Unchecking the box turns the filter on; checking it shows all values again.
            ViewModelElement.SelectedValuesFiltered = !showAllValues.Checked;
        }
    }
}
