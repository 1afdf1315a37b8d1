/*
 * Sets up a parameter tree grid with fixed columns and styles, and makes a single click on the
 * current row's label cell open it for editing. The constructor must run InitializeComponent
 * before hooking CellClick, because the handler reads the label column's index.
 * ReleaseProcessDataGrid undoes that hook and drops column references before freeing the tree
 * grid's own resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using PTKGenericCommonUI.Controls.TreeGridView;

namespace PTKGenericOfflineUI.Views.ProcessData
{
    /// <summary>
    /// Tree grid listing device parameters; the name, data type, status, label and selection
    /// columns are added to the grid, so the select-row and item columns are created but never
    /// shown.
    /// </summary>
    public class ProcessDataGrid : TreeGridView
    {
        private IContainer components;
        private TreeGridColumn columnSelectRow;
        private TreeGridColumn columnParameterName;
        private DataGridViewTextBoxColumn columnItem;
        private DataGridViewImageColumn columnParameterStatus;
        private DataGridViewCheckBoxColumn columnParameterSelection;
        private DataGridViewTextBoxColumn columnParameterDataType;
        private DataGridViewTextBoxColumn columnParameterLabel;

        /// <summary>
        /// The container is disposed only when disposing is true, which is the standard dispose
        /// pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.columnParameterName = new PTKGenericCommonUI.Controls.TreeGridView.TreeGridColumn();
            this.columnSelectRow = new PTKGenericCommonUI.Controls.TreeGridView.TreeGridColumn();
            this.columnItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnParameterStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.columnParameterSelection = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnParameterDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnParameterLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();

            // this
            this.MultiSelect = false;
            this.BeginInit();
            this.SuspendLayout();
            // 
            // treeGridView1
            // 
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.BackgroundColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnHeadersHeight = 24;
            this.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            
            
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                    this.columnParameterName,
                    this.columnParameterDataType,
                    this.columnParameterStatus,
                    this.columnParameterLabel,
                    this.columnParameterSelection});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DefaultCellStyle = dataGridViewCellStyle2;
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.EnableHeadersVisualStyles = true;
            this.ImageList = null;
            this.Location = new System.Drawing.Point(35, 36);
            this.Name = "treeGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.RowHeadersVisible = false;
            this.Size = new System.Drawing.Size(722, 316);
            this.TabIndex = 0;
            // 
            // dataGridViewTreeColumn1
            // 
            this.columnParameterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.columnParameterName.DefaultNodeImage = null;
            this.columnParameterName.FillWeight = 90.668F;
            this.columnParameterName.HeaderText = "Parameter Name";
            this.columnParameterName.MinimumWidth = 200;
            this.columnParameterName.Name = "columnParameterName";
            this.columnParameterName.ReadOnly = true;
            this.columnParameterName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnParameterName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnParameterName.Width = 200;
            this.columnParameterName.DefaultCellStyle = dataGridViewCellStyle7;
            // 
            // dataGridViewTreeColumn2
            // 
            this.columnSelectRow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.columnSelectRow.DefaultNodeImage = null;
            this.columnSelectRow.FillWeight = 90.668F;
            this.columnSelectRow.HeaderText = "";
            this.columnSelectRow.MinimumWidth = 50;
            this.columnSelectRow.Name = "columnSelectRow";
            this.columnSelectRow.ReadOnly = true;
            this.columnSelectRow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.columnSelectRow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnSelectRow.Width = 50;
            
            // columnItem
            //
            this.columnItem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.columnItem.FillWeight = 90.668F;
            this.columnItem.HeaderText = "Item";
            this.columnItem.MinimumWidth = 50;
            this.columnItem.Name = "columnItem";
            this.columnItem.ReadOnly = true;
            this.columnItem.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnItem.Width = 50;
            // 
            // dataGridViewTreeColumn3
            // 
            this.columnParameterStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.columnParameterStatus.FillWeight = 115.5006F;
            this.columnParameterStatus.HeaderText = "";
            this.columnParameterStatus.MinimumWidth = 40;
            this.columnParameterStatus.Name = "columnParameterStatus";
            this.columnParameterStatus.ReadOnly = true;
            this.columnParameterStatus.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnParameterStatus.Width = 40;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.NullValue = null;
            dataGridViewCellStyle7.BackColor = Color.LightGray;
            this.columnParameterStatus.DefaultCellStyle = dataGridViewCellStyle7;
            // 
            // dataGridViewTreeColumn4
            // 
            this.columnParameterSelection.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.columnParameterSelection.FillWeight = 121.8274F;
            this.columnParameterSelection.HeaderText = "";
            this.columnParameterSelection.MinimumWidth = 40;
            this.columnParameterSelection.Name = "columnParameterSelection";
            this.columnParameterSelection.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.columnParameterSelection.Width = 40;
            //
            // columnParameterDataType
            //
            this.columnParameterDataType.FillWeight = 90.668f;
            this.columnParameterDataType.HeaderText = "DataType";
            this.columnParameterDataType.Name = "columnParameterDataType";
            this.columnParameterDataType.ReadOnly = true;
            this.columnParameterDataType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            columnParameterDataType.DefaultCellStyle = dataGridViewCellStyle7;
            columnParameterDataType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            //
            // columnParameterLabel
            //
            this.columnParameterLabel.FillWeight = 90.668f;
            this.columnParameterLabel.HeaderText = "User Defined Label";
            this.columnParameterLabel.Name = "columnParameterLabel";
            this.columnParameterLabel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnParameterLabel.MaxInputLength = 32;
            columnParameterLabel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            columnParameterLabel.DefaultCellStyle = dataGridViewCellStyle7;
            // 
            
            // this
            // 
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(856, 433);
            this.EndInit();
            this.ResumeLayout(false);
           
       }

        public ProcessDataGrid() 
        {
            this.InitializeComponent();
            this.ShowLines = false;
            // CellClick is used so that a single click on the label cell of the current row starts
            // editing.
            CellClick += TreeGrid_CellClick;
        }

       private void TreeGrid_CellClick(Object sender, DataGridViewCellEventArgs e)
        {
            // With no current cell, the click is ignored.
            if (((DataGridView)sender).CurrentCell != null)
            {
                // Editing starts only when the clicked cell is in the label column and in the row
                // that already holds the current cell. For example, a click on the label of the
                // selected row opens the editor, while a first click on another row only selects
                // it.
                int currentCellY = ((DataGridView)sender).CurrentCell.RowIndex;

                //When clicking on edit button
                if (columnParameterLabel.Index == e.ColumnIndex && currentCellY == e.RowIndex)
                {
                    //Put on edit mode. Makes the second click redundant.
                    ((DataGridView)sender).CurrentCell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
                    ((DataGridView)sender).BeginEdit(false);
                }
            }
         } 

        /// <summary>
        /// Unhooks the click handler before releasing base resources; call once when the grid is
        /// discarded, since later clicks would still reach the handler otherwise.
        /// </summary>
        public void ReleaseProcessDataGrid()
        {
            this.CellClick -= TreeGrid_CellClick;
            this.columnParameterName = null;
            this.columnSelectRow = null;
            this.columnItem = null;
            ReleaseTreeGridViewResources();
        }
    }
}
