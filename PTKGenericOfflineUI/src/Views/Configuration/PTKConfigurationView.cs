/*
 * Shows a device's configuration as a tree grid of parameter groups, parameters and structure
 * members, built from the XML string in the attached view model's Value. The first update with no
 * property name builds the rows once; every later named change parses the same XML again and
 * copies each Par element's value and modified flag onto the entry with the same Id. Every entry
 * view model created goes into one flat list that is handed to the view model and scanned on each
 * update. Around the grid the view shows the current row's description, searches parameter names,
 * toggles expansion and limits typing in integer value cells.
 */
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.Views.Configuration;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTKGenericCommonUI.Controls.TreeGridView;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using PTKGenericOfflineUI.Constants;

namespace PTKGenericOfflineUI.views.Configuration
{
	public class PTKConfigurationView : FdtControl, IDtmUiArea<ConfigurationControlViewModel>, IDtmUiArea
	{
		private ConfigurationControlViewModel viewModel;
		/// <summary>
		/// Flat list of every group, parameter and structure member view model in creation order;
		/// it is only ever added to, so a second build would duplicate entries, which
		/// layoutInitialized prevents.
		/// </summary>
		private readonly List<ConfigurationGridEntryViewModel> childViewModels = new List<ConfigurationGridEntryViewModel>();
		private bool layoutInitialized;
		private IContainer components = null;
		private TreeGridView treeGridView;
		private ImageList imageListColumnStatus;
		private SplitContainer gridSplitContainer;
		private GroupBox grpDescription;
		private Label DescText;
		private Panel panel1;
		private TextBox txtParameterSearch;
		private PictureBox btnSearch;
		private ImageList imageListButtons;
		private Button btnExpand;
		private TreeGridColumn ColGridParamName;
		private DataGridViewImageColumn ColGridStatus;
		private DataGridViewTextBoxColumn ColGridCurValue;
		private DataGridViewTextBoxColumn ColGridDefValue;
		private DataGridViewTextBoxColumn ColGridUnit;
		private DataGridViewTextBoxColumn ColGridMinValue;
		private DataGridViewTextBoxColumn ColGridMaxValue;
		private DataGridViewTextBoxColumn ColGridLogAdd;

		/// <summary>Initializes a new instance of a <see cref="PTKConfigurationView" /> class.</summary>
		public PTKConfigurationView()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;
			// Without a DataError handler the grid shows its own error dialog for bad cell values;
			// here the message is only traced.
			treeGridView.DataError += new DataGridViewDataErrorEventHandler(treeGridView_DataError);
		}

		/// <summary>Releases the view model element.</summary>
		public void ReleaseViewModelElement()
		{
			if (viewModel != null)
			{
				viewModel.PropertyChanged -= new PropertyChangedEventHandler(HandleViewModelPropertyChanged);
				// The DtmUiViewModel sits four Parent levels above this view model; attaching
				// walks the same chain, so the handler removed here is the one added there.
				DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent.Parent as DtmUiViewModel;
				if (dtmUiViewModel != null)
					dtmUiViewModel.StatusArea.PropertyChanged -= new PropertyChangedEventHandler(StatusAreaPropertyChanged);
				viewModel = null;
			}
		}

		public void AttachViewModelElement(ConfigurationControlViewModel viewModelElement)
		{
			// Releasing first keeps a re-attached view from holding two subscriptions. The
			// argument must not be null, since its PropertyChanged is subscribed at once.
			ReleaseViewModelElement();
			viewModel = viewModelElement;
			viewModel.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelPropertyChanged);
			// A null name builds the grid from the current Value; this happens only on the first
			// attach, as layoutInitialized stays set across later attaches.
			UpdateProperty(null);
			DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent.Parent as DtmUiViewModel;
			if (dtmUiViewModel != null)
				dtmUiViewModel.StatusArea.PropertyChanged += new PropertyChangedEventHandler(StatusAreaPropertyChanged);
		}

		public ConfigurationControlViewModel ViewModelElement
		{
			get
			{
				return viewModel;
			}
		}

		private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateProperty(e.PropertyName);
		}

		private void UpdateProperty(string propertyName)
		{
			// A null or empty name means a full refresh, which only builds the layout the first
			// time; any named change is treated as new values in Value.
			if (string.IsNullOrEmpty(propertyName))
			{
				if (!layoutInitialized)
				{
					CreateParameterLayout(ViewModelElement.Value);
					layoutInitialized = true;
				}
			}
			else
			{
				var doc = new XmlDocument();
				doc.LoadXml(ViewModelElement.Value);
				if (doc.DocumentElement != null)
				{
					// GetElementsByTagName finds Par elements at every depth, so structure members
					// are refreshed as well as top-level parameters.
					foreach (var childNode in doc.DocumentElement.GetElementsByTagName("Par"))
					{
						var child = childNode as XmlNode;
						if (child != null)
						{
							if (child.Name == "Par")
							{
								// Every entry whose Tag equals the Id is updated, so duplicates
								// all change; a Par missing Id, Val or Modified throws inside the
								// try, is traced, and that entry keeps its old state.
								foreach (var parameterValue in childViewModels)
								{
									try
									{
										if (parameterValue.Tag == child.Attributes["Id"].Value)
										{
											// The raw value is scaled for display the same way as
											// when the row was created.
											parameterValue.Value = GetDisplayValue(parameterValue, child.Attributes["Val"].Value);
											parameterValue.Modified = child.Attributes["Modified"].Value == "1";
										}
									}
									catch (Exception ex)
									{
										Trace.WriteLine(ex.Message);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the Grid construct from the parsed layout as recieved from the device
		/// </summary>
		/// <param name="strGridXml">Device Layout menu parsed in XML format</param>
		private void CreateParameterLayout(String strGridXml)
		{
			//Create the Grid from the strGridXML
			if (strGridXml != null)
			{
				var doc = new XmlDocument();
				doc.LoadXml(strGridXml);

				if (doc.DocumentElement != null)
				{
					////Root Node Gridxml
					XmlNodeList childNodes = doc.DocumentElement.ChildNodes;
					// Layout is suspended while all rows are added; AssignChildModels runs only
					// after the recursion, so the view model receives the complete list.
					treeGridView.SuspendLayout();
					CreateNodesRecursive(childNodes, treeGridView);
					ViewModelElement.AssignChildModels(childViewModels);
					treeGridView.ResumeLayout();
				}
			}
		}

		/// <summary>
		/// rootNode is the grid itself for top-level elements and the parent group row below that.
		/// Elements other than ParamGroup and Par, including comments, are skipped.
		/// </summary>
		private void CreateNodesRecursive(XmlNodeList paramsGrpList, object rootNode)
		{
			IEnumerator paramsGrpEnum = paramsGrpList.GetEnumerator();
			if (paramsGrpEnum != null && rootNode != null)
			{
				while (paramsGrpEnum.MoveNext())
				{
					XmlNode paramsGrpNode = paramsGrpEnum.Current as XmlNode;
					if (paramsGrpNode != null)
					{
						if (paramsGrpNode.Name == "ParamGroup")
						{
							var nodeVm = new ConfigurationGridEntryViewModel(ParameterEntryType.ParameterGroup);
							if (paramsGrpNode.Attributes != null)
							{
								// A ParamGroup with attributes must carry UniqueID and Name, or
								// this throws out of the whole build.
								nodeVm.Tag = paramsGrpNode.Attributes["UniqueID"].Value;
								nodeVm.Label = paramsGrpNode.Attributes["Name"].Value;
								nodeVm.ParameterDescription = "Group:  Contains Parameters for " + nodeVm.Label + " Functionality";
							}
							ConfigurationGridEntry groupRow;

							// Top-level groups become rows of the grid; nested groups become
							// children of the current group row, and the recursion then fills
							// them.
							if(rootNode is TreeGridView)
							{
								groupRow = new ConfigurationGridEntry(rootNode as TreeGridView).AddTo(treeGridView);
							}
							else
							{
								groupRow = new ConfigurationGridEntry(treeGridView).AddTo(rootNode as ConfigurationGridEntry);
							}
							groupRow.AttachViewModelElement(nodeVm);
							childViewModels.Add(nodeVm);

							CreateNodesRecursive(paramsGrpNode.ChildNodes, groupRow);
						}

						if (paramsGrpNode.Name == "Par")
						{
							ConfigurationGridEntryViewModel tNodeVM = null;
							try
							{
								tNodeVM = CreateNodeViewModelFromControlData(paramsGrpNode);
							}
							catch (Exception ex)
							{
								Trace.WriteLine(ex.Message);
							}
							// A Par whose view model can't be built is traced and skipped along
							// with any structure members.
							if (tNodeVM == null)
							{
								continue;
							}
							var paramRow = new ConfigurationGridEntry(treeGridView).AddTo(rootNode as ConfigurationGridEntry);
							paramRow.AttachViewModelElement(tNodeVM);
							childViewModels.Add(tNodeVM);

							// Structure members are the Par elements under the Par's first child
							// node; each takes the structure's Tag as ParentID and its ReadOnly
							// flag, and one that fails is skipped alone.
							if(tNodeVM.IECDataType == "STRUCT")
							{
								tNodeVM.EntryType = ParameterEntryType.StruturedParameter;
								XmlNode structNode = null;
								if (paramsGrpNode.ChildNodes.Count != 0)
								{
									structNode = paramsGrpNode.ChildNodes[0];
									foreach (var args in structNode.ChildNodes)
									{
										XmlNode argNode = args as XmlNode;
										if (argNode != null)
										{
											if (argNode.Name == "Par")
											{
												try
												{
													ConfigurationGridEntryViewModel structMemberViewModel = CreateNodeViewModelFromControlData(argNode);
													structMemberViewModel.ParentID = tNodeVM.Tag;
													structMemberViewModel.ReadOnly = tNodeVM.ReadOnly;
													var structMemberRow = new ConfigurationGridEntry(treeGridView).AddTo(paramRow);
													structMemberRow.AttachViewModelElement(structMemberViewModel);
													childViewModels.Add(structMemberViewModel);
												}
												catch (Exception ex)
												{
													Trace.WriteLine(ex.Message);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one entry from a Par element; only Id is always required, while a choice list
		/// also needs Val and, when Val is empty, DefVal.
		/// </summary>
		private ConfigurationGridEntryViewModel CreateNodeViewModelFromControlData(XmlNode node)
		{
			var viewModel = new ConfigurationGridEntryViewModel(ParameterEntryType.Parameter);
			viewModel.Tag = node.Attributes["Id"].Value;

			if (node.Attributes["Name"] != null)
			{
				viewModel.Label = node.Attributes["Name"].Value;
			}

			if (node.Attributes["Unit"] != null)
			{
				viewModel.Unit = node.Attributes["Unit"].Value;
			}

			if (node.Attributes["Scale"] != null)
			{
				viewModel.UnitScaling = node.Attributes["Scale"].Value;
			}

			if (node.Attributes["Type"] != null)
			{
				viewModel.IECDataType = node.Attributes["Type"].Value;
			}

			//Get the Default range
			DataTypeRange iecTypeRange = null;
			if (!string.IsNullOrEmpty(viewModel.IECDataType))
			{
				iecTypeRange = MinMaxHelper.GetRangeforIECType(viewModel.IECDataType);
			}


			XmlAttribute minValue = node.Attributes["Min"];
			XmlAttribute maxValue = node.Attributes["Max"];

			// Min and Max come from the attribute when it is present and non-empty, else from the
			// range of the IEC type, else they stay unset.
			if (minValue != null && minValue.Value != string.Empty)
			{
				viewModel.MinimumValue = node.Attributes["Min"].Value;
			}
			else if (iecTypeRange != null)
			{
				viewModel.MinimumValue = iecTypeRange.Minimum;
			}

			if (maxValue != null && maxValue.Value != string.Empty)
			{
				viewModel.MaximumValue = node.Attributes["Max"].Value;
			}
			else if (iecTypeRange != null)
			{
				viewModel.MaximumValue = iecTypeRange.Maximum;
			}


			if (node.Attributes["Access"] != null)
			{
				viewModel.ReadOnly = node.Attributes["Access"].Value == "read";
			}

			if (node.Attributes["Addr"] != null)
			{
				viewModel.Address = node.Attributes["Addr"].Value;
			}

			if (node.Attributes["Desc"] != null)
			{
				viewModel.ParameterDescription = node.Attributes["Desc"].Value;
			}

			string defaultValue = string.Empty;

			if (node.Attributes["DefVal"] != null)
			{
				var temp = node.Attributes["DefVal"].Value;

				if (temp != string.Empty)
				{
					defaultValue = temp;
				}
			}

			// Only when DefVal is missing or empty, and the type is neither bool nor string, does
			// the default fall back to the minimum of the type's range.
			if ((defaultValue == string.Empty) && (viewModel.DataType != typeof(bool) && viewModel.DataType != typeof(string) || viewModel.DataType == typeof(IECStructDataType)))
			{
				var temp = MinMaxHelper.GetRangeforType(viewModel.DataType);
				if (temp != null)
				{
					defaultValue = temp.Minimum;
				}
			}

			viewModel.DefaultValue = defaultValue;

			// Type BOOL, in any letter case, becomes a Disabled/Enabled choice stored as 0 or 1; a
			// trimmed Val other than "0" or "1", or none at all, stores "0", so "true" stores "0".
			if (node.Attributes["Type"] != null && string.Compare("BOOL", node.Attributes["Type"].Value, StringComparison.OrdinalIgnoreCase) == 0)
			{
				viewModel.SetChoices("{Disabled::Enabled}{0::1}", null);

				string value = node.Attributes["Val"] != null ? node.Attributes["Val"].Value.Trim() : string.Empty;
				if (!string.IsNullOrEmpty(value))
				{
					if (value == "0" || value == "1")
					{
						viewModel.Value = value;
					}
					else
					{
						viewModel.Value = "0";
					}
				}
				else
				{
					viewModel.Value = "0";
				}
			}
			else if (node.Attributes["Choices"] != null && !string.IsNullOrEmpty(node.Attributes["Choices"].Value))
			{
				viewModel.SetChoices(node.Attributes["Choices"].Value, null);

				string value = node.Attributes["Val"].Value.Trim();
				if (viewModel.Choices != null)
				{
					viewModel.IECDataType = "Enum";
					viewModel.IsEnum = true;
				}

				if (string.IsNullOrEmpty(value))
				{
					value = node.Attributes["DefVal"].Value;
				}

				var choiceList = viewModel.Choices;
				bool isEnumFound = false;

				// Val is matched to a choice Tag ignoring case but kept as written, so "on"
				// matching a Tag "ON" stores "on"; a value matching no choice stores the first
				// choice's Tag, and an empty choice list leaves Value unset.
				if (!string.IsNullOrEmpty(value))
				{
					foreach (var choice in choiceList)
					{
						if (string.Compare(value, choice.Tag, StringComparison.InvariantCultureIgnoreCase) == 0)
						{
							isEnumFound = true;
						}
					}
					if (isEnumFound)
					{
						viewModel.Value = value;
					}
					else if (choiceList.Count != 0)
					{
						viewModel.Value = choiceList[0].Tag;
					}
				}
				else if (choiceList.Count != 0)
				{
					viewModel.Value = choiceList[0].Tag;
				}
			}
			else
			{
				// An empty or missing Val takes DefaultValue as it is, without the display scaling
				// applied to a real Val.
				var value = node.Attributes["Val"];
				if(value != null)
				{
					string tempValue = value.Value;
					if (string.IsNullOrEmpty(tempValue))
					{
						viewModel.Value = viewModel.DefaultValue;
					}
					else
					{
						viewModel.Value = GetDisplayValue(viewModel, tempValue);
					}
				}
				else
				{
					viewModel.Value = viewModel.DefaultValue;
				}
			}

			return viewModel;
		}

		/// <summary>
		/// The DTM keeps numbers unscaled; the grid shows them multiplied by the unit scaling, as
		/// the entry divides them by it again before sending them back.
		/// </summary>
		private static string GetDisplayValue(ConfigurationGridEntryViewModel entry, string value)
		{
			// UnitScaling must parse as an invariant-culture double; if it doesn't, or the
			// conversion reports failure, the raw text is returned unchanged, otherwise the scaled
			// number in invariant format.
			double scale;
			bool success = false;
			decimal scaled = 0;
			if (double.TryParse(entry.UnitScaling, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out scale))
			{
				scaled = DataConversionHelper.GetScaledValue(value, entry.DataType, scale, out success);
			}
			return success ? scaled.ToString(System.Globalization.CultureInfo.InvariantCulture) : value;
		}

		private void TreeGridViewCellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicking also refreshes the description, since a click inside the row that is
			// already current raises no RowEnter.
			try
			{
				var node = treeGridView.CurrentNode as ConfigurationGridEntry;
				if (node != null)
				{
					var vm = node.ViewModelElement;
					if (vm != null)
					{
						DescText.Text = vm.ParameterDescription;
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		private void TreeGridViewRowEnter(object sender, DataGridViewCellEventArgs e)
		{
			// RowEnter also fires when the keyboard moves between rows, so the description follows
			// keyboard navigation.
			try
			{
				var node = treeGridView.CurrentNode as ConfigurationGridEntry;
				if (node != null)
				{
					var vm = node.ViewModelElement;
					if (vm != null)
	{
						DescText.Text = vm.ParameterDescription;
	}
}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		private void treeGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			Trace.WriteLine(e.Exception.Message);
		}

		#region SearchingFunctions

		private void BtnExpandClick(object sender, EventArgs e)
		{
			// ImageIndex starts at 1 from the designer, so the first click sets 0 and expands
			// every level; the next click sets 1 and collapses.
			btnExpand.ImageIndex = ((btnExpand.ImageIndex == 1) ? 0 : 1);
			if (btnExpand.ImageIndex == 1)
			{
				CollapseAllNodes(treeGridView.Nodes);
			}
			else
			{
				ExpandAllNodes(treeGridView.Nodes);
			}
		}

		private void ExpandAllNodes(IEnumerable<TreeGridNode> nodes)
		{
			foreach (TreeGridNode treeNode in nodes)
			{
				if (treeNode.HasChildren)
				{
					treeNode.Expand();
					ExpandAllNodes(treeNode.Nodes);
				}
			}
		}

		private void CollapseAllNodes(IEnumerable<TreeGridNode> nodes)
		{
			// Only top-level nodes are collapsed; nested nodes keep their own expanded state.
			foreach (TreeGridNode treeNode in nodes)
			{
				if (treeNode.HasChildren)
				{
					treeNode.Collapse();
				}
			}
		}

		private void BtnSearchClick(object sender, EventArgs e)
		{
			DoSearchAndFocus();
		}

		private void DoSearchAndFocus()
		{
			String text = txtParameterSearch.Text.Trim();
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			// The first match in depth-first order is scrolled to the top and selected; -1 means
			// no match and nothing changes.
			int rowID = GetMatchingRow(text, treeGridView.Nodes);
			if (rowID == -1)
			{
				return;
			}
			treeGridView.FirstDisplayedScrollingRowIndex = rowID;
			treeGridView.Rows[rowID].Selected = true;
		}

		private int GetMatchingRow(string textToSearch, IEnumerable<TreeGridNode> nodes)
		{
			if (nodes == null)
			{
				throw new ArgumentNullException("Nodes");
			}
			foreach (TreeGridNode treeNode in nodes)
			{
				if (treeNode is ConfigurationGridEntry)
				{
					ConfigurationGridEntry gridEntry = (ConfigurationGridEntry)treeNode;
					// Contains is an ordinal, case-sensitive substring test, and a group is
					// matched on its own Label before its children; only groups are searched into,
					// so structure members are never found.
					if (gridEntry.ViewModelElement.Label.Contains(textToSearch))
					{
						return gridEntry.RowIndex;
					}
					else if (gridEntry.ViewModelElement.EntryType == ParameterEntryType.ParameterGroup)
					{
						int returnMatch = GetMatchingRow(textToSearch, gridEntry.Nodes);
						if (returnMatch != -1)
						{
							return returnMatch;
						}
					}
				}
			}
			return -1;
		}

		#endregion SearchingFunctions

		#region Textbox_KeyPress_handlers
		private void TreeGridViewEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			var dataGridView = sender as DataGridView;
			var columnIndex = dataGridView.CurrentCell.ColumnIndex;
			var rowIndex = dataGridView.CurrentCell.RowIndex;

			// Column 2 is ColGridCurValue, the third column added; the exact type test leaves
			// other editing controls, such as custom cell editors, unfiltered.
			if (columnIndex == 2 && e.Control.GetType() == typeof(DataGridViewTextBoxEditingControl))
			{
				var currentNode = treeGridView.GetNodeForRow(rowIndex) as ConfigurationGridEntry;
				if(currentNode != null)
				{
					// The editing control is shared by all text cells, so a key filter of the last
					// numeric edit is removed before a text or enum edit as well.
					e.Control.KeyPress -= new KeyPressEventHandler(TextboxNumeric_KeyPress);
					e.Control.KeyPress -= new KeyPressEventHandler(TextboxSignedNumeric_KeyPress);
					var dataType = currentNode.ViewModelElement.DataType;
					if (dataType == null || dataType == typeof(string))
					{
						return;
					}

					if (currentNode.ViewModelElement.IsEnum)
					{
						return;
					}

					// Unsigned integer types and the IECByte, IECWord and IECDword types accept
					// digits only; signed integer types also accept a minus sign; any other type,
					// such as floating point, is not filtered.
					if (dataType == typeof(UInt16) || dataType == typeof(UInt32) || dataType == typeof(UInt64) || dataType == typeof(Byte) ||
						dataType == typeof(IECByteDataType) || dataType == typeof(IECWordDataType) || dataType == typeof(IECDwordDataType))
					{
						e.Control.KeyPress += new KeyPressEventHandler(TextboxNumeric_KeyPress);
					}
					else if (dataType == typeof(Int16) || dataType == typeof(Int32) || dataType == typeof(Int64) || dataType == typeof(sbyte))
					{
						e.Control.KeyPress += new KeyPressEventHandler(TextboxSignedNumeric_KeyPress);
					}

				}
			}
		}

		private void TextboxNumeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only the digits 0 to 9 and Backspace pass; every other typed character is swallowed.
			bool nonNumberEntered = (e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b';
			e.Handled = nonNumberEntered;
		}

		private void TextboxSignedNumeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool nonNumberEntered = ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b') && e.KeyChar != '-';
			// A minus is accepted only while the text has none, so with "-12" in the cell a second
			// minus is rejected.
			if (e.KeyChar == '-')
			{
				var tb = sender as DataGridViewTextBoxEditingControl;
				if (tb != null)
				{
					if (tb.Text.IndexOf('-') > -1)
					{
						nonNumberEntered = true;
					}
				}
			}
			e.Handled = nonNumberEntered;
		}
		#endregion Textbox_KeyPress_handlers

		private void StatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent.Parent as DtmUiViewModel;
			if (dtmUiViewModel != null)
			{
				var state = dtmUiViewModel.StatusArea.ConnectionState;
			}
		}

		private ConnectionState GetConnectionState()
		{
			DtmUiViewModel dtmUiViewModel = viewModel.Parent.Parent.Parent.Parent as DtmUiViewModel;
			if (dtmUiViewModel != null)
			{
				var state = dtmUiViewModel.StatusArea.ConnectionState;
				return state;
			}

			return ConnectionState.Offline;
		}

		private void TxtParameterSearchKeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the search box runs the same search as the search button.
			if (e.KeyCode == Keys.Return)
				DoSearchAndFocus();
		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns the two image lists created by the designer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTKConfigurationView));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			this.imageListColumnStatus = new System.Windows.Forms.ImageList(this.components);
			this.imageListButtons = new System.Windows.Forms.ImageList(this.components);
			this.gridSplitContainer = new System.Windows.Forms.SplitContainer();
			this.treeGridView = new PTKGenericCommonUI.Controls.TreeGridView.TreeGridView();
			this.ColGridParamName = new PTKGenericCommonUI.Controls.TreeGridView.TreeGridColumn();
			this.ColGridStatus = new System.Windows.Forms.DataGridViewImageColumn();
			this.ColGridCurValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColGridDefValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColGridUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColGridMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColGridMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColGridLogAdd = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.grpDescription = new System.Windows.Forms.GroupBox();
			this.DescText = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnExpand = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.PictureBox();
			this.txtParameterSearch = new System.Windows.Forms.TextBox();
			this.gridSplitContainer.Panel1.SuspendLayout();
			this.gridSplitContainer.Panel2.SuspendLayout();
			this.gridSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeGridView)).BeginInit();
			this.grpDescription.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
			this.SuspendLayout();
			// 
			// imageListColumnStatus
			// 
			this.imageListColumnStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListColumnStatus.ImageStream")));
			this.imageListColumnStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListColumnStatus.Images.SetKeyName(0, "InValid");
			this.imageListColumnStatus.Images.SetKeyName(1, "Valid");
			this.imageListColumnStatus.Images.SetKeyName(2, "Lock");
			// 
			// imageListButtons
			// 
			this.imageListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButtons.ImageStream")));
			this.imageListButtons.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListButtons.Images.SetKeyName(0, "Expand");
			this.imageListButtons.Images.SetKeyName(1, "Collapse");
			// 
			// gridSplitContainer
			// 
			this.gridSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.gridSplitContainer.Location = new System.Drawing.Point(25, 67);
			this.gridSplitContainer.Name = "gridSplitContainer";
			this.gridSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// gridSplitContainer.Panel1
			// 
			this.gridSplitContainer.Panel1.Controls.Add(this.treeGridView);
			// 
			// gridSplitContainer.Panel2
			// 
			this.gridSplitContainer.Panel2.Controls.Add(this.grpDescription);
			this.gridSplitContainer.Panel2.Padding = new System.Windows.Forms.Padding(5);
			this.gridSplitContainer.Panel2MinSize = 80;
			this.gridSplitContainer.Size = new System.Drawing.Size(870, 544);
			this.gridSplitContainer.SplitterDistance = 460;
			this.gridSplitContainer.TabIndex = 2;
			// 
			// treeGridView
			// 
			this.treeGridView.AllowUserToAddRows = false;
			this.treeGridView.AllowUserToDeleteRows = false;
			this.treeGridView.AllowUserToResizeColumns = false;
			this.treeGridView.AllowUserToResizeRows = false;
			this.treeGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.treeGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.treeGridView.BackgroundColor = System.Drawing.Color.White;
			this.treeGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.treeGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.treeGridView.ColumnHeadersHeight = 24;
			this.treeGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.treeGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColGridParamName,
            this.ColGridStatus,
            this.ColGridCurValue,
            this.ColGridDefValue,
            this.ColGridUnit,
            this.ColGridMinValue,
            this.ColGridMaxValue,
            this.ColGridLogAdd});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.treeGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.treeGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.treeGridView.ImageList = null;
			this.treeGridView.Location = new System.Drawing.Point(0, 0);
			this.treeGridView.MultiSelect = false;
			this.treeGridView.Name = "treeGridView";
			this.treeGridView.RowHeadersVisible = false;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.treeGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.treeGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.treeGridView.Size = new System.Drawing.Size(870, 460);
			this.treeGridView.TabIndex = 0;
			this.treeGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.TreeGridViewRowEnter);
			this.treeGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TreeGridViewCellClick);
			this.treeGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.TreeGridViewEditingControlShowing);
			// 
			// ColGridParamName
			// 
			this.ColGridParamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ColGridParamName.DefaultCellStyle = dataGridViewCellStyle4;
			this.ColGridParamName.DefaultNodeImage = null;
			this.ColGridParamName.HeaderText = "Parameter Name";
			this.ColGridParamName.MinimumWidth = 200;
			this.ColGridParamName.Name = "ColGridParamName";
			this.ColGridParamName.ReadOnly = true;
			this.ColGridParamName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColGridParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColGridParamName.Width = 250;
			// 
			// ColGridStatus
			// 
			this.ColGridStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.NullValue = null;
			this.ColGridStatus.DefaultCellStyle = dataGridViewCellStyle5;
			this.ColGridStatus.HeaderText = "";
			this.ColGridStatus.MinimumWidth = 40;
			this.ColGridStatus.Name = "ColGridStatus";
			this.ColGridStatus.ReadOnly = true;
			this.ColGridStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColGridStatus.Width = 40;
			// 
			// ColGridCurValue
			// 
			this.ColGridCurValue.FillWeight = 99.8666F;
			this.ColGridCurValue.HeaderText = "Current Value";
			this.ColGridCurValue.MinimumWidth = 100;
			this.ColGridCurValue.Name = "ColGridCurValue";
			this.ColGridCurValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColGridCurValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColGridDefValue
			// 
			this.ColGridDefValue.FillWeight = 99.8666F;
			this.ColGridDefValue.HeaderText = "Default Value";
			this.ColGridDefValue.MinimumWidth = 20;
			this.ColGridDefValue.Name = "ColGridDefValue";
			this.ColGridDefValue.ReadOnly = true;
			this.ColGridDefValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColGridDefValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColGridUnit
			// 
			this.ColGridUnit.FillWeight = 101.8676F;
			this.ColGridUnit.HeaderText = "Unit";
			this.ColGridUnit.MinimumWidth = 40;
			this.ColGridUnit.Name = "ColGridUnit";
			this.ColGridUnit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColGridUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColGridMinValue
			// 
			this.ColGridMinValue.FillWeight = 99.8666F;
			this.ColGridMinValue.HeaderText = "Minimum Value";
			this.ColGridMinValue.MinimumWidth = 20;
			this.ColGridMinValue.Name = "ColGridMinValue";
			this.ColGridMinValue.ReadOnly = true;
			this.ColGridMinValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColGridMinValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColGridMaxValue
			// 
			this.ColGridMaxValue.FillWeight = 99.8666F;
			this.ColGridMaxValue.HeaderText = "Maximum Value";
			this.ColGridMaxValue.MinimumWidth = 20;
			this.ColGridMaxValue.Name = "ColGridMaxValue";
			this.ColGridMaxValue.ReadOnly = true;
			this.ColGridMaxValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColGridMaxValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColGridLogAdd
			// 
			this.ColGridLogAdd.FillWeight = 99.8666F;
			this.ColGridLogAdd.HeaderText = "Logical Address";
			this.ColGridLogAdd.MinimumWidth = 20;
			this.ColGridLogAdd.Name = "ColGridLogAdd";
			this.ColGridLogAdd.ReadOnly = true;
			this.ColGridLogAdd.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColGridLogAdd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// grpDescription
			// 
			this.grpDescription.Controls.Add(this.DescText);
			this.grpDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpDescription.Location = new System.Drawing.Point(5, 5);
			this.grpDescription.Name = "grpDescription";
			this.grpDescription.Padding = new System.Windows.Forms.Padding(10);
			this.grpDescription.Size = new System.Drawing.Size(860, 70);
			this.grpDescription.TabIndex = 2;
			this.grpDescription.TabStop = false;
			this.grpDescription.Text = "Description";
			// 
			// DescText
			// 
			this.DescText.AutoSize = true;
			this.DescText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DescText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.DescText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.DescText.Location = new System.Drawing.Point(10, 24);
			this.DescText.Name = "DescText";
			this.DescText.Size = new System.Drawing.Size(0, 13);
			this.DescText.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnExpand);
			this.panel1.Controls.Add(this.btnSearch);
			this.panel1.Controls.Add(this.txtParameterSearch);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(25, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(870, 42);
			this.panel1.TabIndex = 3;
			// 
			// btnExpand
			// 
			this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExpand.FlatAppearance.BorderSize = 0;
			this.btnExpand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExpand.ImageIndex = 1;
			this.btnExpand.ImageList = this.imageListButtons;
			this.btnExpand.Location = new System.Drawing.Point(841, 2);
			this.btnExpand.Name = "btnExpand";
			this.btnExpand.Size = new System.Drawing.Size(29, 23);
			this.btnExpand.TabIndex = 19;
			this.btnExpand.UseVisualStyleBackColor = true;
			this.btnExpand.Click += new System.EventHandler(this.BtnExpandClick);
			// 
			// btnSearch
			// 
			this.btnSearch.Image = global::PTKGenericOfflineUI.Properties.Resources.search;
			this.btnSearch.Location = new System.Drawing.Point(158, 0);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(32, 25);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.TabStop = false;
			this.btnSearch.Click += new System.EventHandler(this.BtnSearchClick);
			// 
			// txtParameterSearch
			// 
			this.txtParameterSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtParameterSearch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtParameterSearch.Location = new System.Drawing.Point(1, 0);
			this.txtParameterSearch.Name = "txtParameterSearch";
			this.txtParameterSearch.Size = new System.Drawing.Size(151, 22);
			this.txtParameterSearch.TabIndex = 0;
			this.txtParameterSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtParameterSearchKeyDown);
			// 
			// ConfigurationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.gridSplitContainer);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "ConfigurationControl";
			this.Padding = new System.Windows.Forms.Padding(12);
			this.Size = new System.Drawing.Size(944, 660);
			this.gridSplitContainer.Panel1.ResumeLayout(false);
			this.gridSplitContainer.Panel2.ResumeLayout(false);
			this.gridSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeGridView)).EndInit();
			this.grpDescription.ResumeLayout(false);
			this.grpDescription.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
