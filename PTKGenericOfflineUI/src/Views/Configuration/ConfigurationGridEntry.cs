/*
 * Each instance is one row of a tree grid that shows a single configuration parameter and keeps it
 * in step with its ConfigurationGridEntryViewModel. The row is built with the grid, placed with
 * AddTo, then bound with AttachViewModelElement. Binding picks the value-column editor from the
 * parameter's type and fills the cells. Cell edits go back to the view model through DispatchValue
 * or ApplyValueFromString, and view model property changes come back through UpdateProperty. Every
 * row subscribes to the same grid events, so each handler first checks whether the event concerns
 * its own row. A parent row tagged "IP_List_ID" holds child address rows whose values are joined
 * with "::" into the parent's single value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTK_GenericCommonUI.Controls.IpComboCustomCell;
using PTKGenericCommonUI.Controls.DateTimePickerCell;
using PTKGenericCommonUI.Controls.IPAddressCell;
using PTKGenericCommonUI.Controls.NumericUpDownCell;
using PTKGenericCommonUI.Controls.SpecialTimeControl;
using PTKGenericCommonUI.Controls.TreeGridView;
using CustomScreenInterface;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.Properties;
using PTK_GenericCommonUI.Controls.TwoButtonControl;
using System.Net;
using System.Globalization;
namespace PTKGenericOfflineUI.Views.Configuration
{
  /// <summary>
  /// Columns are used by index: 0 label, 1 state icon and error tooltip, 2 value editor, 3 default
  /// value, 4 unit, 5 minimum, 6 maximum, 7 address. Columns 4 to 7 are written only when the grid
  /// has that many columns.
  /// </summary>
  public class ConfigurationGridEntry : TreeGridNode, IDtmUiArea<ConfigurationGridEntryViewModel>
  {
    public ConfigurationGridEntryViewModel ViewModelElement { get; private set; }
    /// <summary>
    /// Numbers the "IP Filter Address n" labels of the child rows. Each add raises it by one and
    /// each remove lowers it by one, and it is reset to the child count whenever the add/remove
    /// editor is shown.
    /// </summary>
    private int rowCount;
    /// <summary>
    /// Holds the text accepted by AddEntryToComboBox, which ParentTreeGrid_CellValidated writes
    /// into column 2. It is null after a rejected entry, so nothing is written back then.
    /// </summary>
    private object addedEntryInComboBox;
    /// <summary>
    /// Set when the user declines the confirmation dialog in ParentTreeGrid_CellClick. The next
    /// DataGridView_EditingControlShowing for this row then ends the edit at once.
    /// </summary>
    private bool hideEditingControl;
    private string defaultValue = string.Empty;
    private ParameterState parameterState;
    private bool currentCellChanged;
    private DataGridViewCell currentEditingTextCell;
    /// <summary>
    /// Guards against reentry: CommitEdit inside the dirty-state and content-click handlers can
    /// raise grid events again, and while the flag is set a second checkbox dispatch is skipped.
    /// </summary>
    private bool isCheckboxCellIsEditing;
    /// <summary>
    /// Static, so one flag is shared by every row in every grid.
    /// </summary>
    private static bool isComboBoxEventHandlerInitialized;
    private bool isControlPressed;
    #region Constructors

    /// <summary>
    /// Subscribes to no grid events, so a row built this way reacts to none of the handlers below.
    /// </summary>
    public ConfigurationGridEntry()
    {
    }

    public ConfigurationGridEntry(TreeGridView view)
      : base(view)
    {
      
      // Each handler is removed and then added. A delegate is matched by both target and method,
      // so the removal drops only this instance's earlier subscription and leaves the other rows'
      // subscriptions in place.
      ParentTreeGrid.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(DataGridView_EditingControlShowing);
      ParentTreeGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(DataGridView_EditingControlShowing);

      // Added without a prior removal; the handler only sets a flag.
      ParentTreeGrid.CurrentCellChanged += new EventHandler(ParentTreeGrid_CurrentCellChanged);
      ParentTreeGrid.CellClick -= new DataGridViewCellEventHandler(ParentTreeGrid_CellClick);
      ParentTreeGrid.CellClick += new DataGridViewCellEventHandler(ParentTreeGrid_CellClick);      

      ParentTreeGrid.CellEndEdit -= new DataGridViewCellEventHandler(ParentTreeGrid_CellEndEdit);
      ParentTreeGrid.CellEndEdit +=new DataGridViewCellEventHandler(ParentTreeGrid_CellEndEdit);

      ParentTreeGrid.CurrentCellDirtyStateChanged -= new EventHandler(ParentTreeGrid_CurrentCellDirtyStateChanged);
      ParentTreeGrid.CurrentCellDirtyStateChanged +=new EventHandler(ParentTreeGrid_CurrentCellDirtyStateChanged);

      ParentTreeGrid.CellValidating -= new DataGridViewCellValidatingEventHandler(ParentTreeGrid_CellValidating);
      ParentTreeGrid.CellValidating+=new DataGridViewCellValidatingEventHandler(ParentTreeGrid_CellValidating);

      ParentTreeGrid.CellValidated -= new DataGridViewCellEventHandler(ParentTreeGrid_CellValidated);
      ParentTreeGrid.CellValidated+=new DataGridViewCellEventHandler(ParentTreeGrid_CellValidated);
      

    }

    /// <summary>
    /// Detaches every grid and view model handler so the shared grid stops calling into a row that
    /// is gone. Must run before ViewModelElement is cleared; a row without one (an IP filter
    /// address) has only its grid handlers to detach.
    /// </summary>
    public void ReleaseConfigurationGridEntryElements()
    {
      ParentTreeGrid.EditingControlShowing -= DataGridView_EditingControlShowing;
      ParentTreeGrid.CurrentCellChanged -= ParentTreeGrid_CurrentCellChanged;
      ParentTreeGrid.CellClick -= ParentTreeGrid_CellClick;
      ParentTreeGrid.CellEndEdit -= ParentTreeGrid_CellEndEdit;
      ParentTreeGrid.CurrentCellDirtyStateChanged -= ParentTreeGrid_CurrentCellDirtyStateChanged;
      ParentTreeGrid.CellValidating -= ParentTreeGrid_CellValidating;
      ParentTreeGrid.CellValidated -= ParentTreeGrid_CellValidated;
      ParentTreeGrid.CellEndEdit -= ParentTreeGrid_CellEndEdit;
      if (ViewModelElement != null)
      {
        ViewModelElement.PropertyChanged -= HandleViewModelElementPropertyChanged;
      }
      // CellContentClick is attached only for checkbox rows in UpdateValueEditor. Removing a
      // handler that was never attached has no effect.
      ParentTreeGrid.CellContentClick -= ParentTreeGrid_CellContentClick;

    }

    /// <summary>
    /// Fires for every row on every validated cell. Only column 2 of this row takes the stored
    /// entry, so a typed text ends up as the matching item's data value or as the newly added item.
    /// </summary>
    void ParentTreeGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
    {
      if (RowIndex == e.RowIndex && e.ColumnIndex == 2 && addedEntryInComboBox!=null)
      {
        ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value = addedEntryInComboBox;
      }
    }

    /// <summary>
    /// Runs for any cell in the grid; AddEntryToComboBox decides whether the current cell belongs
    /// to this row.
    /// </summary>
    void ParentTreeGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      if (e.FormattedValue != null)
      {
        AddEntryToComboBox(e.FormattedValue.ToString());
      }
    }

    private void AddEntryToComboBox(string value)
    {
      // Acts only when the current cell is in this row and the parameter is editable; read-only
      // lists take no typed entries.
      if (ParentTreeGrid != null && ParentTreeGrid.CurrentCell.OwningRow as ConfigurationGridEntry == this && ViewModelElement != null && ViewModelElement.IsEditable)
      {
        // Matching below uses the trimmed text.
        value = AddSpaceToValue(value);

        DataGridViewComboBoxCell comboBox = ParentTreeGrid.CurrentCell as DataGridViewComboBoxCell;
        if (comboBox == null)
        {
          return;
        }
        bool isCompleted = false;
        // Items are matched on the displayed text. On a match the stored value switches to the
        // item's data value.
        foreach (ComboBoxDataItem item in comboBox.Items)
        {
          if (item.DisplayValue == value.Trim())
          {
            isCompleted = true;
            value = item.DataValue;
            break;
          }
        }
        // When nothing matches, the trimmed text is added as a new item. If AddToCollection
        // rejects it, the method returns with addedEntryInComboBox already cleared.
        if (!isCompleted)
        {
          DataGridViewComboBoxCell.ObjectCollection collection = comboBox.Items;
          if (!AddToCollection(collection, value.Trim()))
          {
            return;
          }
        }
        else
        {
          // The matching choice's data value (its tag) is stored here, so the cell keeps the
          // choice and not its padded display text.
          addedEntryInComboBox = value;
        }
      }
    }

    /// <summary>
    /// Left-pads the text with spaces up to MinimumValue characters, but only when both limits
    /// parse as int and the text is shorter. Example: minimum "4", "ab" becomes "  ab". With a
    /// limit that does not parse, the text is returned unchanged.
    /// </summary>
    private string AddSpaceToValue(string value)
    {
      int minValue, maxValue;
      int length = value.Length;

      if (int.TryParse(ViewModelElement.MinimumValue, out minValue) && int.TryParse(ViewModelElement.MaximumValue, out maxValue) && length<minValue)
      {
        int spaceToAdd = minValue - length;
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < spaceToAdd; i++)
        {
          sb.Append(" ");
        }

        sb.Append(value);

        return sb.ToString();
      }
      else
      {
        return value;
      }


    }

    /// <summary>
    /// Accepts text of 1 to MaximumValue characters. MinimumValue only has to parse as an int and
    /// does not bound the length. Example: maximum "8" rejects a 9-character text and also an empty
    /// one. The new item uses the same text as caption, tag, data value and display value, and it
    /// is added to this cell's list only.
    /// </summary>
    private bool AddToCollection(DataGridViewComboBoxCell.ObjectCollection collection, string text)
    {
      int maximum, minimum;
      if (int.TryParse(ViewModelElement.MaximumValue, out maximum) && int.TryParse(ViewModelElement.MinimumValue, out minimum) && text.Length <= maximum && text.Length > 0)
      {
          ChoiceViewModel choice = new ChoiceViewModel();
          choice.Caption = text;
          choice.Tag = text;
          ComboBoxDataItem item = new ComboBoxDataItem(choice);
          item.DataValue = text;
          item.DisplayValue = text;
          collection.Add(item);
          addedEntryInComboBox = text;
          return true;
      }
      addedEntryInComboBox = null;
      return false;
    }

    private void ParentTreeGrid_CurrentCellChanged(object sender, EventArgs e)
    {
      currentCellChanged = true;      
  
    }      

    /// <summary>
    /// A click on the value column of the current row
    /// opens the editor by hand, after asking for confirmation if the parameter has a confirmation
    /// message. Checkbox cells are skipped because they are confirmed on content click or dispatch
    /// instead.
    /// </summary>
    private void ParentTreeGrid_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (((DataGridView)sender).CurrentCell != null 
        && ParentTreeGrid!=null)
      {
        int columnIndex = ((DataGridView)sender).CurrentCell.ColumnIndex;
        int rowIndex = ((DataGridView)sender).CurrentCell.RowIndex;
        // Reacts only to a click in column 2 of the row that holds the current cell.
        if (e.ColumnIndex == 2 && rowIndex == e.RowIndex)
        {
          ConfigurationGridEntry entry = ParentTreeGrid.CurrentNode as ConfigurationGridEntry;

          // Also requires this row to be the current node, no editor already open, a non-checkbox
          // cell, and a parameter that is not read-only.
          if (entry == this && entry.ViewModelElement != null && !((DataGridView)sender).IsCurrentCellInEditMode && ((DataGridView)sender).CurrentCell.GetType() != typeof(DataGridViewCheckBoxCell) && !entry.ViewModelElement.ReadOnly)
          {
            // When the user declines, the row is deselected, any edit is ended, and the flag is
            // set so the editor that shows next closes itself.
            if (!DisplayDialog(entry.ViewModelElement))
            {
              entry.Cells[columnIndex].Selected = false;
              entry.Selected = false;
              ((DataGridView)sender).EndEdit();
              hideEditingControl = true;
              return;
            }

            ((DataGridView)sender).Focus();
            ((DataGridView)sender).CurrentCell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
            (sender as DataGridView).Refresh();
            // Cleared before BeginEdit so the editor opened here stays visible.
            hideEditingControl = false;
            ((DataGridView)sender).BeginEdit(false);
          }
        }
      }
    }

    /// <summary>
    /// Adds the row at the top level of the grid and returns the row, so construction and placement
    /// chain in one expression.
    /// </summary>
    public ConfigurationGridEntry AddTo(TreeGridView view)
    {
      view.Nodes.Add(this);
      ParentTreeGrid.CellEndEdit += new DataGridViewCellEventHandler(ParentTreeGrid_CellEndEdit);
      return this;
    }

    /// <summary>
    /// Finishes a typed edit. A value row sends column 2 of the current node to the view model.
    /// Rows that do not match fall through to the IP list step, which rebuilds the parent's joined
    /// list.
    /// </summary>
    void ParentTreeGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (ParentTreeGrid != null && ParentTreeGrid.CurrentNode != null)
      {
        ConfigurationGridEntry row = ParentTreeGrid.CurrentNode as ConfigurationGridEntry;
        // Rows are matched by view model Tag, so the row whose Tag equals the current node's Tag
        // does the dispatch. The IP list parent is excluded.
        if (row != null && row.ViewModelElement != null && ViewModelElement != null && ViewModelElement.Tag != "IP_List_ID" && row.ViewModelElement.Tag == ViewModelElement.Tag)
        {
          // Covers parameters with no choices and editable lists. Fixed lists are dispatched from
          // the dirty-state handler instead.
          if ((ViewModelElement.Choices == null) || (ViewModelElement.Choices != null && ViewModelElement.Choices.Count <= 0) || (ViewModelElement.Choices != null && ViewModelElement.Choices.Count > 0 && ViewModelElement.IsEditable))
          {
            // Boolean and single-bit parameters are checkboxes, which the dirty-state and
            // content-click handlers dispatch.
            if (ViewModelElement.DataType != typeof(System.Boolean) && ViewModelElement.BitLength != 1 )
            {
              // A cleared cell counts as an empty string. A value equal to the stored one sends
              // nothing.
              object value = ParentTreeGrid.CurrentNode.Cells[2].Value;
              if (value == null)
              {
                value = string.Empty;
              }
              if (ViewModelElement.Value != value.ToString())
              {
                // A picked date that parses is compared with the stored value as a DateTime and
                // sent only when it differs. It is sent in the same invariant "M/dd/yyyy h:mm:ss
                // tt" form that GetDateTime reads back.
                if (ParentTreeGrid.CurrentCell.GetType() == typeof(DateTimePickerCell))
                {
                  DateTime dateValue;
                  if(DateTime.TryParse(value.ToString(), out dateValue))
                  {
                    
                    DateTime existingValue =GetDateTime(ViewModelElement.Value); 
                    if(DateTime.Compare(dateValue,existingValue) ==0)
                    {
                      return;
                    }

                    string format="M/dd/yyyy h:mm:ss tt";
                    String result = dateValue.ToString(format, CultureInfo.InvariantCulture);
                    DispatchValue(result);
                  }
                  else
                  {
                    // Text that does not parse as a date is passed on as typed.
                    DispatchValue(value.ToString());
                  }
                }
                else
                {
                  DispatchValue(value.ToString());
                }
              }
              // Ends handling for a value row so the IP list step below does not run for it.
              return;
            }
          }
        }
      // Reached for rows that did not match above. When the current row is a child of the IP list
      // parent, its column 2 text replaces its own slot in the joined list, which is then applied
      // to the parent.
      if (row.Parent != null)
      {
        ConfigurationGridEntry node = row.Parent as ConfigurationGridEntry;
        if (node != null && node.ViewModelElement != null 
          && node.ViewModelElement.Tag == "IP_List_ID")
        {
          DataGridViewCell cell = ParentTreeGrid.CurrentCell;
          if (cell != null)
          {
            string value = CreateIPList(row, row.Cells[2].Value as string);
            UpdateIPList((cell.OwningRow as ConfigurationGridEntry).Parent as ConfigurationGridEntry, value);
          }
        }
      }
      }
    }

    /// <summary>
    /// True only for int, byte, decimal and long.
    /// </summary>
    private bool NumericType(Type t)
    {
      if (t == typeof(int) || t == typeof(byte) ||
        t == typeof(decimal) || t == typeof(long))
        return true;
      else
        return false;
    }

    /// <summary>
    /// True for string, DateTime and IPAddress parameters and for the IP list parent; false when no
    /// view model is bound.
    /// </summary>
    private bool TobeUpdatedOnCellEndEdit()
    {
      if (ViewModelElement != null)
      {
        if (ViewModelElement.DataType == typeof(string) || ViewModelElement.DataType == typeof(DateTime) || ViewModelElement.DataType == typeof(IPAddress) || ViewModelElement.Tag == "IP_List_ID")
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Adds the row as a child of another node; child IP filter rows are placed this way by
    /// AddNewRow.
    /// </summary>
    public ConfigurationGridEntry AddTo(TreeGridNode node)
    {
      node.Nodes.Add(this);
      ParentTreeGrid.CellEndEdit += new DataGridViewCellEventHandler(ParentTreeGrid_CellEndEdit);
      return this;
    }

    /// <summary>
    /// True when the grid's current cell is a checkbox, whichever row it is in.
    /// </summary>
    private bool UpdateOnCellDirty()
    {
      if (ParentTreeGrid.CurrentCell is DataGridViewCheckBoxCell)
      {
          return true;        
      }
      return false;
    }

    /// <summary>
    /// For an IP-and-combo cell, the edited text is committed into both Value and Tag and the
    /// parent's joined list is rebuilt. For other cells, column 2 of the current row is dispatched
    /// when its Tag matches this row's.
    /// </summary>
    private void UpdateCellEntry(DataGridViewCell cell, DataGridViewCellEventArgs e)
    {
      if(cell.GetType()== typeof(IpAndComboCell))
      {
         if (cell.EditedFormattedValue != cell.Value)
            {
              if(cell.Tag == null)
              {
                cell.Tag = cell.Value;
              }
                cell.Value = cell.EditedFormattedValue;
                cell.Tag = cell.Value;
                string value = CreateIPList(cell.OwningRow as ConfigurationGridEntry, cell.Value.ToString());
                ConfigurationGridEntry node = ((ConfigurationGridEntry)cell.OwningRow).Parent as ConfigurationGridEntry;
                UpdateIPList(node, value);
                return;
            }
      }
      else
      {
          ConfigurationGridEntry currentRow = ParentTreeGrid.CurrentNode as ConfigurationGridEntry;
          if (ViewModelElement != null && currentRow != null && currentRow.ViewModelElement.Tag == ViewModelElement.Tag && cell == ParentTreeGrid.CurrentNode.Cells[2])
          {
            string newValue = GetCellValue(cell) as string;

            // For a checkbox whose default display is neither "0" nor "1", "true"/"false" is sent.
            // Otherwise the value becomes "1" or "0"; for example, a checked box with default "1"
            // sends "1".
            if (cell.Value.GetType() == typeof(System.Boolean))
            {
              if ((ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement.DefaultDisplayValue != "0" && (ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement.DefaultDisplayValue != "1")
              {
                DispatchValue(ParentTreeGrid.CurrentNode.Cells[2].Value.ToString().ToLower());
                return;
              }
              string checkBoolValue = ParentTreeGrid.CurrentNode.Cells[2].Value.ToString().ToLower();
              if (checkBoolValue == "true")
              {
                checkBoolValue = "1";
              }
              else
              {
                checkBoolValue = "0";
              }
              DispatchValue(checkBoolValue);

              return;
            }
            DispatchValue(newValue);
          }
      }
     
    }

    /// <summary>
    /// Applies the joined list to the IP list parent only when it differs from the stored value.
    /// </summary>
    private static void UpdateIPList(ConfigurationGridEntry owningrow, string newVal)
    {
      if (owningrow.ViewModelElement.Value != newVal)
      {
        owningrow.ViewModelElement.ApplyValueFromString(newVal);
      }
    }

    /// <summary>
    /// Turns the text shown in a list cell back into the item's data value. Example: an item shown
    /// as "High" with data value "2" returns "2". With no matching item, or for any other cell
    /// type, the edited text is returned as is.
    /// </summary>
    public object GetCellValue(DataGridViewCell cell)
    {
      DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
      if(comboBoxCell!=null)
      {
        foreach(var item in comboBoxCell.Items)
        {
          var val = item as ComboBoxDataItem;
          if(val!=null && val.DisplayValue.Equals(comboBoxCell.EditedFormattedValue))
          {
            return val.DataValue;
          }
        }
      }
      return cell.EditedFormattedValue;
    }

    /// <summary>
    /// Stored only; the state icon in column 1 is taken from ViewModelElement.State, not from this
    /// property.
    /// </summary>
    public ParameterState ParameterState
    {
      get
      {
        return parameterState;
      }
      set
      {
        parameterState = value;
      }
    }

    public string DefaultValue
    {
      get
      {
        return defaultValue;
      }
      set
      {
        defaultValue = value;
      }
    }

    /// <summary>
    /// Maps each known state to its icon; any other state gets the transparent image.
    /// </summary>
    private Bitmap GetStateIcon(ParameterState state)
    {
      Bitmap stateIcon = ImageLibrary.Instance.Transparent;

      switch (state)
      {
        case ParameterState.NoChange:
          stateIcon = ImageLibrary.Instance.Transparent;
          break;
        case ParameterState.Modified:
          stateIcon = ImageLibrary.Instance.Modified;
          break;
        case ParameterState.Invalid:
          stateIcon = ImageLibrary.Instance.Invalid;
          break;
        case ParameterState.Dynamic:
          stateIcon = ImageLibrary.Instance.Dynamic;
          break;
        case ParameterState.Insecure:
          stateIcon = ImageLibrary.Instance.Insecure;
          break;
      }

      return stateIcon;
    }

    #endregion

    #region IDtmUiArea<ConfigurationGridEntryViewModel> Members
   

    /// <summary>
    /// Unsubscribes and clears the view model; with no view model bound it does nothing.
    /// </summary>
    public void ReleaseViewModelElement()
    {
      if (ViewModelElement != null)
      {
        ViewModelElement.PropertyChanged -= new PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
        ViewModelElement = null;
      }
    }

    /// <summary>
    /// Releasing first keeps a single subscription when a row is bound again. Ordinary rows get an
    /// editor and then a full refresh, since UpdateProperty(null) runs every group. The IP list
    /// parent gets the add/remove buttons and one child per stored address instead. The
    /// subscription comes last, so property changes raised during this setup do not reach this row.
    /// </summary>
    public void AttachViewModelElement(ConfigurationGridEntryViewModel viewModelElement)
    {
      if (viewModelElement == null)
      {
        throw new ArgumentNullException("viewModelElement");
      }

      ReleaseViewModelElement();

      ViewModelElement = viewModelElement;

      if (viewModelElement.Tag != "IP_List_ID")
      {
        UpdateValueEditor();
        UpdateProperty(null);
      }
      else
      {
        CheckForIpListEntry();
      }

      ViewModelElement.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
    }

    /// <summary>
    /// Buttons go into column 3 of the parent first; the children are built after that.
    /// </summary>
    private void CheckForIpListEntry()
    {
     CreateAddRemoveButtons();
          
     AddRowsForIPList();

    }

    private void AddRowsForIPList()
    {
      this.Cells[0].Value = this.ViewModelElement.Label;
      this.Cells[2].Value = "IPAddress/Entry Control";
      string value = ViewModelElement.Value;
      string[] values = value.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
      string[] str = ViewModelElement.DefaultValue.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
      string defaultVal = str[0];
      foreach (string val in values)
      {
        AddNewRow("IP Filter Address " + ++rowCount, val, defaultVal);
      }

    }

    /// <summary>
    /// The child is built with the grid, so it subscribes to the grid events like any other row.
    /// Its label and default are read-only and its default cell is gray. After each add, the whole
    /// list is rebuilt and applied to this parent.
    /// </summary>
    private void AddNewRow(string label, string value, string defaultValue)
    {
      ConfigurationGridEntry row = null;
      row = new ConfigurationGridEntry(ParentTreeGrid).AddTo(this);
      row.Cells[0].Value = label;
      row.Cells[2] = GetIpAndComboEditor(value);
      row.Cells[3].Value = defaultValue;
      row.Cells[3].ReadOnly = true;
      row.Cells[3].Style.BackColor = System.Drawing.Color.Gray;
      row.Cells[0].ReadOnly = true;
      string entry = CreateIPList(row, row.Cells[2].Value.ToString());
      UpdateIPList(this, entry);
    }

    /// <summary>
    /// Column 3 of the parent becomes the two-button editor and stays editable. EditMode is set on
    /// the whole grid, so every cell there now enters edit mode on focus, and the buttons appear as
    /// soon as the cell is entered.
    /// </summary>
    private void CreateAddRemoveButtons()
    {
      TwoButtonControlCell ipAddressCategoryEditor = new TwoButtonControlCell();
      ipAddressCategoryEditor.Value = "Click here to Add/Remove IP Adresses";
      DataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
      DataGridView.EndEdit();
      this.Cells[3] = ipAddressCategoryEditor;

      this.Cells[3].ReadOnly = false;

      this.Cells[0].ReadOnly = true;
      this.Cells[2].ReadOnly = true;
    }

    /// <summary>
    /// Handles only editors shown for this row. A pending decline closes the editor at once.
    /// </summary>
    void DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      if (ParentTreeGrid != null && ParentTreeGrid.CurrentCell != null
          && ParentTreeGrid.CurrentCell.OwningRow == this)
      {
        if (hideEditingControl)
        {
          ((DataGridView)sender).EndEdit();
          return;
        }
        // Editable parameters switch the list to DropDown so text can be typed. The grid can hand
        // the same editing control out again, so handlers are removed before being added to avoid
        // stacking them.
        if (ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
        {
          ComboBox cb = ParentTreeGrid.EditingControl as ComboBox;
          if (ViewModelElement.IsEditable)
          {
            cb.DropDownStyle = ComboBoxStyle.DropDown;
          }
          if (cb != null)
          {
            cb.SelectedIndexChanged -= ComboBoxSelectedIndexChanged;
            cb.SelectedIndexChanged += new EventHandler(ComboBoxSelectedIndexChanged);
            cb.LostFocus -= new EventHandler(cb_LostFocus);
            cb.LostFocus += new EventHandler(cb_LostFocus);
            isComboBoxEventHandlerInitialized = true;
          }
        }
        else if (ParentTreeGrid.CurrentCell.GetType() == typeof(NumericUpDownCell))
        {
          // Starts the spinner from the cell's text. A parse failure is swallowed and leaves the
          // control's value as it was.
          NumericUpDown numericUpDown = ParentTreeGrid.EditingControl as NumericUpDown;
          try
          {
            numericUpDown.Value = decimal.Parse(ParentTreeGrid.CurrentCell.Value.ToString());
          }
          catch
          {
          }
          if (numericUpDown != null)
          {
            numericUpDown.KeyDown -= new KeyEventHandler(n_KeyDown);            
            numericUpDown.KeyDown += new KeyEventHandler(n_KeyDown);
          }
        }
        else if (ParentTreeGrid.CurrentCell.GetType() == typeof(TwoButtonControlCell))
        {
          // rowCount is reset to the current child count so the next label follows on; for
          // example, three children make the next one "IP Filter Address 4". Each button keeps the
          // other in its Tag so a click can switch the other's state. Remove starts disabled when
          // there are no children.
          TwoButtonControlCell ipAddressCategoryEditor = DataGridView.CurrentCell as TwoButtonControlCell;
          rowCount = Nodes.Count;
          Button addButton = ipAddressCategoryEditor.ButtonControl.GetAddButtonHandle();
          addButton.Click -= AddButton_Click;
          addButton.Click += new EventHandler(AddButton_Click);
          Button removeButton = ipAddressCategoryEditor.ButtonControl.GetRemoveButtonHandle();
          removeButton.Click -= RemoveButton_Click;
          removeButton.Click += new EventHandler(RemoveButton_Click);
          addButton.Tag = removeButton;
          removeButton.Tag = addButton;

          if ((ParentTreeGrid.CurrentCell.OwningRow as ConfigurationGridEntry).Nodes.Count <= 0)
            removeButton.Enabled = false;
        }
      }
    }

    /// <summary>
    /// Commits typed list text when the list loses focus, so validation and end-edit see the new
    /// value.
    /// </summary>
    void cb_LostFocus(object sender, EventArgs e)
    {
      ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }

    void n_KeyUp(object sender, KeyEventArgs e)
    {
    }

    /// <summary>
    /// Enter selects the whole row that owns the current cell.
    /// </summary>
    void n_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        ParentTreeGrid.CurrentCell.OwningRow.Selected = true;
      }      
    }

    /// <summary>
    /// Joins column 2 of every sibling under the row's parent, in order, with "::". The row passed
    /// in contributes editedValue instead of its cell, so the list can be built before the cell
    /// itself is updated. Example: children "a", "b", "c" with the second edited to "x" give
    /// "a::x::c". A row without a ConfigurationGridEntry parent gives "".
    /// </summary>
    private string CreateIPList(ConfigurationGridEntry dataGridViewRow, object editedValue)
    {
      StringBuilder sb = new StringBuilder();
      if (dataGridViewRow.Parent != null)
      {
        ConfigurationGridEntry gridEntry = dataGridViewRow.Parent as ConfigurationGridEntry;
        if (gridEntry != null)
        {
          int rowsCount = gridEntry.Nodes.Count;
          for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
          {
            if (gridEntry.Nodes[rowIndex] != dataGridViewRow)
            {
              sb.Append(gridEntry.Nodes[rowIndex].Cells[2].Value);
            }
            else
            {
              sb.Append(editedValue);
            }
            sb.Append("::");
          }
          if (rowsCount > 0)
          {
            // Strips the trailing "::"; with no children the builder is empty and nothing is
            // stripped.
            sb.Remove(sb.Length - 2, 2);
          }
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// A choice picked in the list goes through the dirty-state handler, which commits and
    /// dispatches it (Mono's grid raises no dirty-state change for its combo editing control).
    /// </summary>
    private void ComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      ParentTreeGrid_CurrentCellDirtyStateChanged(sender, e);
    }

    /// <summary>
    /// Removes only the last child, so addresses come off in reverse order of adding. The row is
    /// released before removal because otherwise it would keep handling grid events. With no
    /// children left, an empty string is applied to the parent.
    /// </summary>
    private void RemoveButton_Click(object sender, EventArgs e)
    {     
      // The removed row stops listening to the grid.
      ((ConfigurationGridEntry)this.Nodes[Nodes.Count - 1]).ReleaseConfigurationGridEntryElements();
      this.Nodes.RemoveAt(Nodes.Count - 1);      
      if (this.Nodes.Count == 0)
      {       
        (sender as Button).Enabled = false;
      }
      rowCount--;
      
      string value = "";
      if (Nodes.Count > 0)
      {
        // Passing the first child with its own value makes CreateIPList a plain join of all
        // remaining children.
        value = CreateIPList(this.Nodes[0] as ConfigurationGridEntry, this.Nodes[0].Cells[2].Value.ToString());
      }
      UpdateIPList(this, value);
    }

    /// <summary>
    /// A new child starts with the first "::" part of DefaultValue as both its value and its
    /// default; an empty DefaultValue makes str[0] throw.
    /// </summary>
    private void AddButton_Click(object sender, EventArgs e)
    {
      string[] str = ViewModelElement.DefaultValue.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
      string defaultValue = str[0];

      AddNewRow("IP Filter Address " + ++rowCount, defaultValue, defaultValue);
        // Clicking Add Button when rows are present, therefore Remove button should be enabled.
        if (this.Nodes.Count > 0) 
        {
          ((sender as Button).Tag as Button).Enabled = true;  
        }
    }

    /// <summary>
    /// Chooses the column 2 cell in this order: DateTime, IPAddress, integer types, checkbox, text
    /// box. A non-DNS IPAddress parameter gets no new cell here. Parameters with choices are later
    /// given a list cell by UpdateProperty, which replaces whatever was chosen here.
    /// </summary>
    private void UpdateValueEditor()
    {
      if (ViewModelElement.EntryType == ParameterEntryType.ParameterGroup && ViewModelElement.Tag.Contains("IP_List"))
      {
        // Gives IP list group rows their own background color.
        this.DefaultCellStyle.BackColor=Color.FromArgb(255,242,243,245);
      }

      if (ViewModelElement.DataType == typeof(DateTime))
      {
        // A label containing "from gmt", in any case, selects the offset editor instead of the
        // date picker.
        if (ViewModelElement.Label.ToLower().Contains("from gmt"))
        {
          this.Cells[2] = GetDateTimeEditor(true);
        }
        else
        {
          this.Cells[2] = GetDateTimeEditor(false);
        }
        return;
      }
      else if (ViewModelElement.DataType == typeof(IPAddress))
      {
        DataGridViewCell editor = GetIPAddressEditor();
        if (editor != null)
        {
          this.Cells[2] = editor;
          return;
        }
      }
      else if (IsNumeric())
      {
        this.Cells[2] = GetNumericUpDownEditor();
        return;
      }
      else if ((ViewModelElement.DataType == typeof(Boolean)) ||
        (((ViewModelElement.Choices == null || ViewModelElement.Choices.Count == 0) && ViewModelElement.BitLength==1)))
      {
        // Swapped in only when the cell is not already a checkbox, so the content-click handler is
        // attached once per conversion.
        if (this.Cells[2].GetType() != typeof(DataGridViewCheckBoxCell))
        {
          this.Cells[2] = GetCheckBox();
          ParentTreeGrid.CellContentClick -= new DataGridViewCellEventHandler(ParentTreeGrid_CellContentClick);
          ParentTreeGrid.CellContentClick += new DataGridViewCellEventHandler(ParentTreeGrid_CellContentClick);
        }
      }
      else
      {
        this.Cells[2] = new DataGridViewTextBoxCell();
      }
    }


    /// <summary>
    /// Three separate checks run in turn. A checkbox with no confirmation message is committed and
    /// sent at once; those with a message are left to ParentTreeGrid_CellContentClick. Any
    /// exception is swallowed, so a dirty-state change never raises an error from here.
    /// </summary>
    void ParentTreeGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
     try
     {
          if (ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell) && string.IsNullOrEmpty((ParentTreeGrid.CurrentCell.OwningRow as ConfigurationGridEntry).ViewModelElement.ConfirmationMessage) && !isCheckboxCellIsEditing)
              {
                isCheckboxCellIsEditing = true;
                ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                DispatchValue(ParentTreeGrid.CurrentCell.Value.ToString().ToLower());
                isCheckboxCellIsEditing = false;
              }
              // After commit, a null value or "-0" brings back the earlier value, or "0" if that
              // was "-0" too. Example: old "5", committed "-0", cell shows "5". This branch
              // commits but does not send.
              if (ParentTreeGrid.CurrentCell.GetType() == typeof(NumericUpDownCell) || ParentTreeGrid.CurrentCell.GetType() == typeof(DateTimePickerCell))
              {
                object oldValue=ParentTreeGrid.CurrentCell.Value;
                ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);

                if (ParentTreeGrid.CurrentCell.Value == null || string.Equals(ParentTreeGrid.CurrentCell.Value.ToString(), "-0", StringComparison.InvariantCultureIgnoreCase))
                {
                  ParentTreeGrid.CurrentCell.Value = 
                    !string.Equals(oldValue.ToString(),"-0")? oldValue : "0";
                }
              }
              // Fixed lists on this row are committed and sent as the item's data value; a null
              // commit restores the old value first. Editable lists are left to validating and
              // end-edit.
              if (ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell) && ParentTreeGrid.CurrentRow == this && ViewModelElement != null && !ViewModelElement.IsEditable)
              {
                object oldValue = ParentTreeGrid.CurrentCell.Value;
                ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                if(ParentTreeGrid.CurrentCell.Value == null)
                {
                  ParentTreeGrid.CurrentCell.Value = oldValue;
                }
                DispatchValue(GetCellValue(ParentTreeGrid.CurrentCell).ToString());
              }
            }
         
          catch
          {
          }

    }

    /// <summary>
    /// Checkboxes with a confirmation message are sent here. DispatchValue shows the dialog and, on
    /// No, asks for a revert.
    /// </summary>
    void ParentTreeGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      if (ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell) 
        && !string.IsNullOrEmpty((ParentTreeGrid.CurrentCell.OwningRow as ConfigurationGridEntry).ViewModelElement.ConfirmationMessage)
        && !isCheckboxCellIsEditing)
      {
        isCheckboxCellIsEditing = true;
        ParentTreeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        DispatchValue(ParentTreeGrid.CurrentCell.Value.ToString().ToLower());
        isCheckboxCellIsEditing = false;
      }
    }

    /// <summary>
    /// Integer-like types get a spinner only when both limits parse as int. Example: a UInt32 with
    /// maximum "4294967295" exceeds int's range, fails TryParse and falls through to a text box.
    /// Single-bit parameters without choices return false so they become checkboxes.
    /// </summary>
    private bool IsNumeric()
    {
      if (ViewModelElement.DataType == typeof(System.Int16) ||
        ViewModelElement.DataType == typeof(System.UInt32) ||
        ViewModelElement.DataType == typeof(System.UInt16) ||
        ViewModelElement.DataType == typeof(System.Int32) ||
        ViewModelElement.DataType == typeof(System.Byte))
      {
        if (ViewModelElement.BitLength == 1 && ( ViewModelElement.Choices == null || ViewModelElement.Choices.Count == 0))
        {
          return false;
        }
        int maxValue;
        int minValue;
        if (!int.TryParse(ViewModelElement.MaximumValue, out maxValue)
          || !int.TryParse(ViewModelElement.MinimumValue, out minValue))
        {
          return false;
        }
        return true;
      }
      return false;
    }

    object GetIPHeaderCell()
    {
      Label lbl = new Label();
      lbl.Text = "adssfsfs";
      return lbl;
    }

    IPAddressCell GetIPAddressEditor()
    {
      if (!ViewModelElement.Tag.Contains("DNS"))
      {
        return null;
      }
      IPAddressCell cell = new IPAddressCell();
      try
      {
        if (ViewModelElement.Value != null)
        {
          cell.Value = ViewModelElement.Value;
        }
        else
        {
          cell.Value = "0.0.0.0";
        }

        if (!string.IsNullOrEmpty(ViewModelElement.MinimumValue))
        {
          cell.MinIPValue = ViewModelElement.MinimumValue;
        }
        else
        {
          cell.MinIPValue = "0.0.0.0";
        }

        if (!string.IsNullOrEmpty(ViewModelElement.MaximumValue))
        {
          cell.MaxIPValue = ViewModelElement.MaximumValue;
        }
        else
        {
          cell.MaxIPValue = "255.255.255.255";
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
      }
      return cell;
    }

    /// <summary>
    /// Exceptions from setting the value are traced and the cell is returned anyway.
    /// </summary>
    IpAndComboCell GetIpAndComboEditor(string value)
    {
      IpAndComboCell cell = new IpAndComboCell();
      try
      {
        cell.Value = value;
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
      }
      return cell;
    }

     /// <summary>
     /// A date picker takes the stored text parsed by GetDateTime, or the current time when no
     /// value is stored. If parsing fails, the error is traced and the value stays unset. The
     /// offset editor takes the stored text unparsed.
     /// </summary>
     DataGridViewTextBoxCell GetDateTimeEditor(bool isOffset)
     {
       if (!isOffset)
       {
          DateTimePickerCell cell = new DateTimePickerCell();
          cell.IsOffset = isOffset;
          try
          {
            if (ViewModelElement.Value != null)
            {              
              cell.Value = GetDateTime(ViewModelElement.Value);
            }
            else
            {
              cell.Value = DateTime.Now;
            }
          }
          catch (Exception ex)
          {
            Trace.WriteLine(ex.Message);
          }
          return cell;
        
       }
       else
       {
         SpecialTimeControlCell cell = new SpecialTimeControlCell();
         try
         {
           if (ViewModelElement.Value != null)
           {
             cell.Value = ViewModelElement.Value;
           }
         }
         catch (Exception ex)
         {
           Trace.WriteLine(ex.Message);
         }
         return cell;
       }
     }

    /// <summary>
    /// Tag carries UnitScaling for the cell. The limits are parsed outside the try, so text that
    /// does not parse throws to the caller; IsNumeric has already required both to parse as int.
    /// Value errors are traced.
    /// </summary>
    NumericUpDownCell GetNumericUpDownEditor()
    {
      NumericUpDownCell numUpDown = new NumericUpDownCell() { Tag = ViewModelElement.UnitScaling };
      numUpDown.Maximum = decimal.Parse(ViewModelElement.MaximumValue, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture);
      numUpDown.Minimum = decimal.Parse(ViewModelElement.MinimumValue, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture);
      try
      {

        if (ViewModelElement.Value != null)
        {
          numUpDown.Value = ViewModelElement.Value;
        }
        else
        {
          numUpDown.Value = "0";
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
      }
      return numUpDown;
    }

    void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      UpdateProperty(e.PropertyName);
    }

    /// <summary>
    /// A null or empty name refreshes every group except RevertRequested, which runs only when
    /// named. In a full refresh the Choices group replaces column 2 before the Value group writes
    /// it, so the value lands in the list cell.
    /// </summary>
    void UpdateProperty(string propertyName)
    {
      if (ViewModelElement != null)
      {
        bool updateAll = string.IsNullOrEmpty(propertyName);
        if (updateAll || propertyName == "Label")
        {
          this.Cells[0].Value = ViewModelElement.Label;
        }

        if (updateAll || propertyName == "EntryType")
        {
          Bitmap styleIcon = ImageLibrary.Instance.Transparent;
          if (ViewModelElement.EntryType == ParameterEntryType.ParameterGroup)
          {
            styleIcon = Properties.Resources.ParameterGroup;
            // Groups show no value, so their value cell is locked.
            this.Cells[2].ReadOnly = true;
          }
          else if (ViewModelElement.EntryType == ParameterEntryType.StruturedParameter)
          {
            styleIcon = Properties.Resources.ParameterStruct;
            this.Cells[2].Value = "Structure";
            this.Cells[2].ReadOnly = true;
          }

          this.Image = null;
          this.Image = styleIcon;
        }

        if (updateAll || propertyName == "State")
        {
          this.Cells[1].Value = GetStateIcon(ViewModelElement.State);
        }

        if (updateAll || propertyName == "Unit")
        {
          // Each optional column is written only when the grid has it: unit needs more than 4
          // columns, default more than 3, minimum more than 5, maximum more than 6, address more
          // than 7.
          if (ParentTreeGrid.Columns.Count > 4)
          {
            this.Cells[4].Value = ViewModelElement.UnitDisplayValue;
          }
        }

        if (updateAll || propertyName == "ReadOnly")
        {
          // Locking and colors apply only to plain parameters; groups and structures keep their
          // own icon.
          if (ViewModelElement.ReadOnly)
          {
            if (ViewModelElement.EntryType == ParameterEntryType.Parameter)
            {
              this.Image = null;              
              this.Image = Properties.Resources.ParameterLock;
                ReadOnly = true;
                this.DefaultCellStyle.BackColor = Color.LightGray;
                this.Cells[2].Style.BackColor = Color.LightGray;
                this.Cells[2].Style.SelectionBackColor = Color.FromArgb(192, 192, 255);
                this.Cells[2].Style.SelectionForeColor = Color.White;
            }
          }
          else
          {
            if (ViewModelElement.EntryType == ParameterEntryType.Parameter)
            {
              this.Image = null;
                this.ReadOnly = false;
                this.Cells[2].Style.BackColor = System.Drawing.Color.White;
                this.Cells[2].Style.SelectionBackColor = System.Drawing.Color.White;
                this.Cells[2].Style.SelectionForeColor = System.Drawing.Color.Black;
            }
          }
        }

        if (updateAll || propertyName == "DefaultValue")
        {
          if (ParentTreeGrid.Columns.Count > 3)
          {
            // A date picker row shows its default as a DateTime parsed in the same fixed format as
            // its value.
            if (Cells[2].GetType() == typeof(DateTimePickerCell))
            {
              Cells[3].Value = GetDateTime(ViewModelElement.DefaultDisplayValue);
            }
            else
            {
              Cells[3].Value = ViewModelElement.DefaultDisplayValue;
            }
            this.Cells[3].ReadOnly = true;
          }
        }

        if (updateAll || propertyName == "MinimumValue")
        {
          int minValue = 0;
          // Single-bit parameters without choices show no limits. A Boolean shows them only when
          // its value parses as an integer. Other types show them unless they have choices or are
          // strings.
          if (ViewModelElement.BitLength == 1 && (ViewModelElement.Choices == null || ViewModelElement.Choices.Count == 0))
          {
          }
          else if ((ViewModelElement.DataType == typeof(Boolean) && int.TryParse(ViewModelElement.Value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out minValue)) ||
            ((ViewModelElement.DataType != typeof(Boolean)) &&
            (ViewModelElement.Choices == null || ViewModelElement.Choices.Count == 0) && ViewModelElement.DataType != typeof(string)))
          {
            if (ParentTreeGrid.Columns.Count > 5)
            {
              this.Cells[5].Value = ViewModelElement.MinimumDisplayValue;
            }
          }
        }

        if (updateAll || propertyName == "MaximumValue")
        {
          int maxValue = 0;
          if (ViewModelElement.BitLength == 1 && (ViewModelElement.Choices == null || ViewModelElement.Choices.Count == 0))
          {
          }
          else if ((ViewModelElement.DataType == typeof(Boolean) && int.TryParse(ViewModelElement.Value, System.Globalization.NumberStyles.Any,CultureInfo.InvariantCulture, out maxValue)) ||
            ((ViewModelElement.DataType != typeof(Boolean))
            && (ViewModelElement.Choices == null || ViewModelElement.Choices.Count == 0) && ViewModelElement.DataType != typeof(string)))
          {
            if (ParentTreeGrid.Columns.Count > 6)
            {
              this.Cells[6].Value = ViewModelElement.MaximumDisplayValue;
            }
          }
        }

        if (updateAll || propertyName == "Address")
        {          
            if (ParentTreeGrid.Columns.Count > 7)
            {
              this.Cells[7].Value = ViewModelElement.Address;
            }
        }

        if (updateAll || propertyName == "ValidatorError")
        {         
            this.Cells[1].ToolTipText = ViewModelElement.ValidatorError;
        }

        // Rewrites the cell from the stored value, which undoes a declined or rejected edit.
        // Checkbox values "0"/"1" become the cell's "false"/"true".
        if (propertyName == "RevertRequested")
        {
          if (ViewModelElement.Tag != "IP_List_ID")
          {
            if (Cells[2].GetType() == typeof(DataGridViewCheckBoxCell))
            {
              string checkBoolValue = ViewModelElement.Value.ToLower();
              if (checkBoolValue == "0")
              {
                checkBoolValue = "false";
              }
              else if (checkBoolValue == "1")
              {
                checkBoolValue = "true";
              }
              Cells[2].Value = checkBoolValue;
            }
            else if (Cells[2].GetType() == typeof(DateTimePickerCell))
            {
              Cells[2].Value = GetDateTime(ViewModelElement.Value);
            }
            else
            {
              Cells[2].Value = ViewModelElement.Value;
            }
          }
          else
          {
            // The IP list parent refills its children in order, only when there are at least as
            // many children as stored parts. Children beyond the stored parts keep their text.
            string[] values = ViewModelElement.Value.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            int valuesCount = values.Length;
            if (Nodes.Count >= valuesCount)
            {
              for (int iCtr = 0; iCtr < valuesCount; iCtr++)
              {
                Nodes[iCtr].Cells[2].Value = values[iCtr];
              }
            }

          }
        }
        
        if (updateAll || propertyName == "Choices")
        {
          // An empty or null choice list leaves the current editor in place.
          if (ViewModelElement.Choices != null && ViewModelElement.Choices.Count > 0)
          {
            DataGridViewComboBoxCell listCell = GetListCell(ViewModelElement.Choices);
            Cells[2] = listCell;
          }
        }

        if (updateAll || propertyName == "Value" || propertyName == "Modified")
        {
          if (ViewModelElement.Tag != "IP_List_ID")
          {
            // As in the revert branch, "0" and "1" are written as the cell's "false" and "true".
            // The later checkbox branch is unreachable because this one catches that type first.
            if (Cells[2].GetType() == typeof(DataGridViewCheckBoxCell))
            {
              string checkBoolValue = ViewModelElement.Value.ToLower();              
              if (checkBoolValue == "0")
              {
                checkBoolValue = "false";
              }
              else if (checkBoolValue == "1")
              {
                checkBoolValue = "true";
              }
              Cells[2].Value = checkBoolValue;
            }
            else if (ViewModelElement.Choices != null && ViewModelElement.Choices.Count > 0)
            {
              // The list cell stores data values (ValueMember is DataValue), so the stored value
              // selects the matching item.
              Cells[3].Value = ViewModelElement.DefaultValue;
              Cells[2].Value = ViewModelElement.Value;
            }
            else
            {
              if (Cells[2].GetType() == typeof(DataGridViewCheckBoxCell))
              {
                string checkBoolValue = ViewModelElement.Value.ToLower();
                if (checkBoolValue == "0")
                {
                  checkBoolValue = "false";
                }
                else if (checkBoolValue == "1")
                {
                  checkBoolValue = "true";
                }
                Cells[2].Value = checkBoolValue;
              }
              else if (Cells[2].GetType() == typeof(DateTimePickerCell))
              {
                Cells[2].Value = GetDateTime(ViewModelElement.Value);
              }
              else
              {
                Cells[2].Value = ViewModelElement.Value;
              }
            }
          }
          else
          {
            // Same refill rule as in the revert branch above.
            string[] values = ViewModelElement.Value.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            int valuesCount = values.Length;
            if (Nodes.Count >= valuesCount)
            {
              for (int iCtr = 0; iCtr < valuesCount; iCtr++)
              {
                Nodes[iCtr].Cells[2].Value = values[iCtr];
              }
            }

          }

        }
      }
     
    }

    /// <summary>
    /// Reads only the invariant "M/dd/yyyy h:mm:ss tt" form; other text makes ParseExact throw
    /// FormatException.
    /// </summary>
    private DateTime GetDateTime(string value)
    {
      return DateTime.ParseExact(value, "M/dd/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The checkbox commits the strings "false"/"true", which dispatch lowercases and sends. A
    /// stored value other than "0", "1", "true" or "false" leaves the box unset; errors such as a
    /// null value are traced.
    /// </summary>
    DataGridViewCheckBoxCell GetCheckBox()
    {
      DataGridViewCheckBoxCell checkBoolCell = new DataGridViewCheckBoxCell();
      try
      {
        checkBoolCell.FalseValue = "false";
        checkBoolCell.TrueValue = "true";        
        if (ViewModelElement.Value == "0" || ViewModelElement.Value.Equals("false",StringComparison.InvariantCultureIgnoreCase))
        {
          checkBoolCell.Value = false;
        }
        else if (ViewModelElement.Value == "1" || ViewModelElement.Value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
        {
          checkBoolCell.Value = true;
        }

      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
      }
      return checkBoolCell;
    }


    /// <summary>
    /// Acts on the current node's view model, not necessarily this row's. An unchanged value sends
    /// nothing. A checkbox on a writable parameter asks for confirmation: Yes applies the value, No
    /// sets RevertRequested, and UpdateProperty's revert branch rewrites the cell from the stored
    /// value.
    /// </summary>
    private void DispatchValue(string value)
    {
      if ((ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement.Value != value)
      {
        if (ParentTreeGrid.CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell) && !((ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement).ReadOnly)
        {
          if (DisplayDialog((ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement))
          {
            (ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement.ApplyValueFromString(value);
          }
          else
          {
            (ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement.RevertRequested = true;
          }
        }
        else
        {
          (ParentTreeGrid.CurrentNode as ConfigurationGridEntry).ViewModelElement.ApplyValueFromString(value);
        }
      }
    }

    /// <summary>
    /// Returns true without asking when there is no message or no root controller. Otherwise it
    /// shows a Yes/No dialog with No as the default button, and only Yes returns true. A type
    /// containing "warning" shows a warning; anything else shows information.
    /// </summary>
    private bool DisplayDialog(ConfigurationGridEntryViewModel model)
    {
      if (model != null && !string.IsNullOrEmpty(model.ConfirmationMessage))
      {       
        MyDtmController rootController = MyDtmController.GetRootController();

        if (rootController != null)
        {
          PrivateDialogMessageType messageType = PrivateDialogMessageType.Information;
          if (model.ConfirmationMessageType.ToLower().Contains("information"))
          {
            messageType = PrivateDialogMessageType.Information;
          }
          else if (model.ConfirmationMessageType.ToLower().Contains("warning"))
          {
            messageType = PrivateDialogMessageType.Warning;
          }
          Int32 resultFromMessageBox = 0;
          rootController.ShowConfirmationDialog(messageType, Properties.Resources.Title_Confirmation,model.ConfirmationMessage, PrivateDialogMessageButtons.YesNo, PrivateDialogMessageDefault.Button2, ref resultFromMessageBox);
          if (resultFromMessageBox == (int)PrivateDialogResultMessage.Yes)
          {
            return true;
          }
          else
          {
             return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Each choice is wrapped in a ComboBoxDataItem. The cell shows DisplayValue and stores
    /// DataValue. The display style changes to Nothing once any choice is added, so an empty or
    /// null list keeps the ComboBox style.
    /// </summary>
    public DataGridViewComboBoxCell GetListCell(ReadOnlyCollection<ChoiceViewModel> choiceValues)
    {
      DataGridViewComboBoxCell listCell = new DataGridViewComboBoxCell() { DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox };
      try
      {
        if (choiceValues != null)
        {
          foreach (var choice in choiceValues)
          {
            ComboBoxDataItem dataItem = new ComboBoxDataItem(choice);

            listCell.Items.Add(dataItem);
            listCell.DisplayMember = "DisplayValue";
            listCell.ValueMember = "DataValue";
            listCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
          }
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
      }
      return listCell;

    }

    /// <summary>
    /// Only plain parameters are reset. With choices, DefaultValue is matched against captions and
    /// the value against tags. Example: choices Off/"0" and On/"1", default "Off", value "1": "0"
    /// is applied. If no caption matches the default, nothing changes. Without choices, the default
    /// is applied only when it differs.
    /// </summary>
    internal void ResetParameter()
    {
      if (ViewModelElement != null && ViewModelElement.EntryType == ParameterEntryType.Parameter)
      {
        if(ViewModelElement.Choices!=null && ViewModelElement.Choices.Count > 0)
        {
          bool defaultValFound = false;
          foreach(var item in ViewModelElement.Choices)
          {
            if(item.Tag == ViewModelElement.Value && item.Caption == ViewModelElement.DefaultValue)
            {
              defaultValFound = true;
              break;
            }
          }
          if(!defaultValFound)
          {
            foreach(var item in ViewModelElement.Choices)
            {
              if(item.Caption==ViewModelElement.DefaultValue)
              {
                ViewModelElement.ApplyValueFromString(item.Tag);
                break;
              }
            }
          }
        }
        else if (ViewModelElement.DefaultValue != ViewModelElement.Value)
        {
          ViewModelElement.ApplyValueFromString(ViewModelElement.DefaultValue);
        }
      }
    }

    #endregion

    #region IDtmUiArea Members

    /// <summary>
    /// The non-generic interface uses the same release as the generic one.
    /// </summary>
    void IDtmUiArea.ReleaseViewModelElement()
    {
      this.ReleaseViewModelElement();
    }

    #endregion
  }
}
