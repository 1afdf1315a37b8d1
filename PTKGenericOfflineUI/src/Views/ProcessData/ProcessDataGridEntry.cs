using System;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTKGenericCommonUI.Controls.TreeGridView;
using System.Windows.Forms;
using PTKGenericOfflineUI.Constants;
using System.Drawing;
using PTKGenericOfflineUI.Views.ProcessData;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.Properties;
using System.Collections.Generic;

namespace PTKGenericOfflineUI.Views.ProcessData
{
	public class ProcessDataGridEntry : TreeGridNode, IDtmUiArea<ProcessDataGridEntryViewModel>
	{
		private ParameterState parameterState;

		#region Properties
		/// <summary>
		/// Gets the view model element represented by this instance.
		/// </summary>
		/// <value></value>
		/// <returns>The view model element</returns>
		public ProcessDataGridEntryViewModel ViewModelElement { get; private set; }
		#endregion

		private string defaultValue = string.Empty;

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProcessDataGridEntry()
		{
		}

		/// <summary>
		/// Parameterised constructor assigns a TreeGrid
		/// </summary>
		/// <param name="view"></param>
		public ProcessDataGridEntry(TreeGridView view) : base(view)
		{
		}
		/// <summary>
		/// Adds this entry to the given tree grid view and subscribes to its grid events.
		/// </summary>
		/// <param name="view"></param>
		public ProcessDataGridEntry AddTo(TreeGridView view)
		{
			// The node must be in the grid before ParentTreeGrid is read to subscribe the
			// handlers.
			view.Nodes.Add(this);
			this.ParentTreeGrid.CellEndEdit += new DataGridViewCellEventHandler(DataGridViewCellEndEdit);
			this.ParentTreeGrid.CellContentClick += new DataGridViewCellEventHandler(GridCellContentClick);
			return this;
		}

		public void ReleaseProcessDataGridEntryResources()
		{
			// Removing handlers needs the same ParentTreeGrid they were added on, so call this
			// while the entry is still attached to the grid.
			this.ParentTreeGrid.CellEndEdit -= new DataGridViewCellEventHandler(DataGridViewCellEndEdit);
			this.ParentTreeGrid.CellContentClick -= new DataGridViewCellEventHandler(GridCellContentClick);

		}

		private void _grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
		}

		private void GridCellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}




		/// <summary>
		/// Only CellEndEdit is subscribed here, whereas the grid overload also adds
		/// CellContentClick.
		/// </summary>
		public ProcessDataGridEntry AddTo(TreeGridNode node)
		{
			node.Nodes.Add(this);
			this.ParentTreeGrid.CellEndEdit += new DataGridViewCellEventHandler(DataGridViewCellEndEdit);
			return this;
		}

		/// <summary>
		/// Shared by all entries and passed by reference to the view model, so it collects state
		/// across every row in every grid of the process.
		/// </summary>
		internal static List<String> invalidRows = new List<string>();

		private void DataGridViewCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// CellEndEdit is subscribed once per entry on the shared grid, so every entry sees
			// every edit; only the entry whose Tag matches the current node applies the label, and
			// the others do nothing.
			ProcessDataGridEntry nodeView = this.ParentTreeGrid.CurrentNode as ProcessDataGridEntry;
			// Column 3 holds the user label.
			if (e.ColumnIndex == 3)
			{
				if (nodeView != null && nodeView.ViewModelElement.Tag == this.ViewModelElement.Tag)
				{
					// The label is pushed to the view model only when it differs, so ending an
					// edit without a change does not re-run validation or touch invalidRows.
					if (this.ViewModelElement.UserDefinedLabel != nodeView.Cells[3].Value as String)
						this.ViewModelElement.ApplyUserLabelFromString(nodeView.Cells[3].Value as String, nodeView.ViewModelElement.Tag, ref invalidRows);

				}
			}
		}

		/// <summary>
		/// Empty labels count as not unique. Rows compare only against rows of the same IsInput
		/// direction, so an input and an output may share a label.
		/// </summary>
		private bool IsUniqueUserLabel(ProcessDataGridEntry entry)
		{
			if (entry.Cells[3].Value == null)
				return false;
			foreach (DataGridViewRow row in ParentTreeGrid.Rows)
			{
				if (row != entry && ((row as ProcessDataGridEntry).ViewModelElement.IsInput == entry.ViewModelElement.IsInput))
				{
					if (row.Cells[3].Value.ToString() == entry.Cells[3].Value.ToString())
						return false;
				}
			}
			return true;
		}

		#endregion

		#region Public members

		/// <summary>
		/// Gets or sets the state of the parameter.
		/// </summary>
		/// <value>The state of the parameter.</value>
		public ParameterState ParameterState
		{
			get { return parameterState; }
			set { parameterState = value; }
		}

		/// <summary>
		/// Gets or sets the default value (factory default setting from the device driver).
		/// </summary>
		/// <value>The default value.</value>
		public string DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		#endregion

		#region Protected helper methods

		/// <summary>
		/// Gets the state icon.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <returns>The resource image</returns>
		private Bitmap GetStateIcon(ParameterState state)
		{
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

		#endregion

		#region Interface members

		/// <summary>
		/// Releases the view model element.
		/// </summary>
		public void ReleaseViewModelElement()
		{
			if (ViewModelElement != null)
			{
				ViewModelElement.PropertyChanged -= HandleViewModelElementPropertyChanged;
				ViewModelElement = null;
			}
		}

		/// <summary>
		/// Attaches the view model element.
		/// </summary>
		/// <param name="viewModelElement">The view model element.</param>
		/// <exception>
		/// Thrown if any input parameters are <c>null</c> .
		/// </exception>
		public void AttachViewModelElement(ProcessDataGridEntryViewModel viewModelElement)
		{
			if (null == viewModelElement)
			    throw new ArgumentNullException("viewModelElement");

			// Releasing first unhooks any earlier view model, so a re-attach never leaves two
			// PropertyChanged subscriptions feeding this row.
			ReleaseViewModelElement();

			ViewModelElement = viewModelElement;

			// A null name refreshes every cell before the handler is hooked, so the row is fully
			// filled before change notifications arrive.
			UpdateProperty(null);

			ViewModelElement.PropertyChanged += HandleViewModelElementPropertyChanged;
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Handles a change of property of the view model element.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
		void HandleViewModelElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			UpdateProperty(e.PropertyName);
		}

		/// <summary>
		/// Update the specified property on the control.
		/// </summary>
		/// <param name="propertyName">Name of the property. If empty the method updates all controls</param>
		private void UpdateProperty(string propertyName)
		{
			bool updateAll = string.IsNullOrEmpty(propertyName);

			// A revert only restores the label cell text; it is not part of a full refresh.
			if (propertyName == "RevertRequested")
			{
					this.Cells[3].Value = ViewModelElement.UserDefinedLabel;
			}
			if (updateAll || propertyName == "Label")
			{
				
				this.Cells["columnParameterName"].Value = ViewModelElement.Label;
			}
			if (updateAll || propertyName == "EntryType")
			{
				Bitmap image = ImageLibrary.Instance.Transparent;
				if (ViewModelElement.EntryType == ParameterEntryType.ParameterGroup)
				{
					image = global::PTKGenericOfflineUI.Properties.Resources.ParameterGroup;
					this.Cells["columnParameterName"].ReadOnly = true;
				}
				else if (ViewModelElement.EntryType == ParameterEntryType.StruturedParameter)
				{
					image = global::PTKGenericOfflineUI.Properties.Resources.ParameterStruct;
					this.Cells["columnParameterName"].Value = "Structure";
					this.Cells["columnParameterName"].ReadOnly = true;
				}
				// Image is cleared before the new one is set, because assigning the same bitmap
				// again may not repaint the cell.
				this.Image = null; // Need to reset 1st before updating!?
				this.Image = image;

			}

			if (updateAll || propertyName == "State")
			{
				// The state icon is chosen from ParameterControlViewModel.State; the tooltip shows
				// the validator error only while the Invalid icon is displayed.
				Bitmap newIcon = GetStateIcon(ViewModelElement.State);
				this.Cells[2].Value = newIcon;
				if (newIcon == ImageLibrary.Instance.Invalid)
					this.Cells[2].ToolTipText = ViewModelElement.ValidatorError;
				else this.Cells[2].ToolTipText = null;
			}

			if (updateAll || propertyName == "UserDefinedLabel")
			{
				// ReadOnly is cleared first so that a row which stops being PTK becomes editable
				// again; PTK rows then lock it.
				this.Cells[3].ReadOnly = false; // Set because ProcessDataGridEntry (below) may over-ride

				this.Cells[3].Value = ViewModelElement.UserDefinedLabel;

				if (ViewModelElement.IsPTK)
				{
					this.Cells[3].ReadOnly = true;
					// A PTK row always shows the lock image, which replaces any group or struct
					// image set by the EntryType step.
					if (this.ViewModelElement.EntryType == ParameterEntryType.ParameterGroup)
						this.Image = null;
					this.Image = global::PTKGenericOfflineUI.Properties.Resources.ParameterLock;

				}
				else
				{
					this.Cells[3].Style.SelectionBackColor = Color.White;
					this.Cells[3].Style.SelectionForeColor = Color.Black;
					this.Cells[3].Style.BackColor = Color.White;
				}
			}

			if (updateAll || propertyName == "DataType")
			{
				this.Cells["columnParameterDataType"].Value = ViewModelElement.DataTypeName;
			}
			if (updateAll || (propertyName == "Visible"))
			{
				this.Visible = ViewModelElement.Visible;
			}
		}


		/// <summary>
		/// Dispatch the specified value.
		/// </summary>
		/// <param name="value">The value.</param>

		private void DispatchValue(string value)
		{
			// A value equal to the current one is not dispatched, avoiding a needless apply and
			// change notification.
			if (ViewModelElement != null && ViewModelElement.Value != value)
			{
				ViewModelElement.ApplyValueFromString(value);
			}
		}

		#endregion
	}
}
