using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls.TreeGridView
{
    /// <summary>
    /// DataGridView showing a tree of <see cref="TreeGridNode"/> rows: a node is a row of the grid
    /// only while all its ancestors are expanded.
    /// </summary>
    public class TreeGridView : DataGridView
    {
        private readonly TreeGridNode root;
        private bool showLines = true;

        public TreeGridView()
        {
            root = new TreeGridNode { grid = this, isRoot = true, isExpanded = true };
            // The new-row placeholder is not a node and would break the row order of the tree.
            AllowUserToAddRows = false;
        }

        /// <summary>Top-level nodes; they are shown as soon as they are added.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeGridNodeCollection Nodes { get { return root.Nodes; } }

        /// <summary>Node of the current row, or null.</summary>
        [Browsable(false)]
        public TreeGridNode CurrentNode { get { return CurrentRow as TreeGridNode; } }

        /// <summary>Image list kept for designer code; node images are set per node.</summary>
        [DefaultValue(null)]
        public ImageList ImageList { get; set; }

        /// <summary>Whether dotted lines join the nodes in the tree column.</summary>
        [DefaultValue(true)]
        public bool ShowLines
        {
            get { return showLines; }
            set { showLines = value; Invalidate(); }
        }

        /// <summary>Node shown in the given row.</summary>
        public TreeGridNode GetNodeForRow(int index)
        {
            return Rows[index] as TreeGridNode;
        }

        // DataGridView implements ISupportInitialize explicitly; designer code calls these directly.
        public void BeginInit() { ((ISupportInitialize)this).BeginInit(); }

        public void EndInit() { ((ISupportInitialize)this).EndInit(); }

        /// <summary>Drops all nodes and rows and the image list.</summary>
        public void ReleaseTreeGridViewResources()
        {
            Nodes.Clear();
            Rows.Clear();
            ImageList = null;
        }
    }

    /// <summary>
    /// Row of a <see cref="TreeGridView"/> with child nodes; new nodes are collapsed. Expanding
    /// inserts the child rows after this row, collapsing removes them.
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridView grid;
        internal TreeGridNode parent;
        internal bool isRoot, isExpanded;
        private TreeGridNodeCollection nodes;
        private Image image;

        public TreeGridNode()
        {
        }

        /// <summary>Node of the given grid; its cells are created from the grid's columns at once.</summary>
        public TreeGridNode(TreeGridView view)
        {
            SetGrid(view);
        }

        [Browsable(false)]
        public TreeGridView ParentTreeGrid { get { return grid; } }

        /// <summary>The grid of this node, also while its row is not shown (an ancestor is collapsed).</summary>
        [Browsable(false)]
        public new DataGridView DataGridView { get { return grid; } }

        /// <summary>Parent node; null for top-level nodes.</summary>
        [Browsable(false)]
        public TreeGridNode Parent { get { return parent == null || parent.isRoot ? null : parent; } }

        [Browsable(false)]
        public TreeGridNodeCollection Nodes { get { return nodes ?? (nodes = new TreeGridNodeCollection(this)); } }

        [Browsable(false)]
        public bool HasChildren { get { return nodes != null && nodes.Count > 0; } }

        [Browsable(false)]
        public bool IsExpanded { get { return isExpanded; } }

        /// <summary>Index of the row in the grid; -1 while the node is not shown.</summary>
        [Browsable(false)]
        public int RowIndex { get { return IsShown ? Index : -1; } }

        /// <summary>Image drawn before the text in the tree column.</summary>
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (IsShown)
                    grid.InvalidateRow(Index);
            }
        }

        internal int Level
        {
            get
            {
                int level = 0;
                for (TreeGridNode p = parent; p != null && !p.isRoot; p = p.parent)
                    level++;
                return level;
            }
        }

        internal bool IsShown { get { return isRoot || base.DataGridView != null; } }

        /// <summary>Index of the last row shown for this node and its descendants.</summary>
        internal int LastShownIndex
        {
            get { return isExpanded && HasChildren ? nodes[nodes.Count - 1].LastShownIndex : Index; }
        }

        public void Expand()
        {
            if (isExpanded)
                return;
            isExpanded = true;
            if (IsShown && grid != null)
                ShowChildren(Index + 1);
            InvalidateTreeCell();
        }

        public void Collapse()
        {
            if (!isExpanded)
                return;
            if (IsShown && nodes != null)
                foreach (TreeGridNode child in nodes)
                    child.Hide();
            isExpanded = false;
            InvalidateTreeCell();
        }

        internal void SetGrid(TreeGridView view)
        {
            if (view == null)
                return;
            grid = view;
            if (Cells.Count == 0)
                CreateCells(view);
            if (nodes != null)
                foreach (TreeGridNode child in nodes)
                    child.SetGrid(view);
        }

        /// <summary>Inserts this row at the index, then its shown descendants; returns the next free index.</summary>
        internal int Show(int rowIndex)
        {
            grid.Rows.Insert(rowIndex, this);
            return isExpanded ? ShowChildren(rowIndex + 1) : rowIndex + 1;
        }

        private int ShowChildren(int rowIndex)
        {
            if (nodes != null)
                foreach (TreeGridNode child in nodes)
                    rowIndex = child.Show(rowIndex);
            return rowIndex;
        }

        /// <summary>Removes the rows of this node and of its shown descendants.</summary>
        internal void Hide()
        {
            if (isExpanded && nodes != null)
                foreach (TreeGridNode child in nodes)
                    child.Hide();
            // A selected row cannot be inserted again.
            if (Selected)
                Selected = false;
            grid.Rows.Remove(this);
        }

        private void InvalidateTreeCell()
        {
            if (IsShown)
                grid.InvalidateRow(Index);
        }

        /// <summary>
        /// Rows replace cells with Cells[i] = cell (editors by type). Mono's cell collection inserts
        /// the cell at i instead, which shifts the later columns; this collection replaces it.
        /// </summary>
        protected override DataGridViewCellCollection CreateCellsInstance()
        {
            return new ReplacingCellCollection(this);
        }

        private class ReplacingCellCollection : DataGridViewCellCollection
        {
            private readonly TreeGridNode row;

            public ReplacingCellCollection(TreeGridNode row)
                : base(row)
            {
                this.row = row;
            }

            public override void Insert(int index, DataGridViewCell dataGridViewCell)
            {
                // A row that already has a cell for every column gets no further cells.
                if (row.grid != null && index < Count && Count >= row.grid.Columns.Count)
                    RemoveAt(index);
                base.Insert(index, dataGridViewCell);
            }
        }
    }

    /// <summary>
    /// Child nodes of a node; adding or removing a node adds or removes its rows when the owner is
    /// shown and expanded.
    /// </summary>
    public class TreeGridNodeCollection : Collection<TreeGridNode>
    {
        private readonly TreeGridNode owner;

        internal TreeGridNodeCollection(TreeGridNode owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TreeGridNode node)
        {
            node.parent = owner;
            node.SetGrid(owner.grid);
            base.InsertItem(index, node);
            if (owner.isExpanded && owner.IsShown && owner.grid != null)
                node.Show(index == 0 ? owner.Index + 1 : this[index - 1].LastShownIndex + 1);
        }

        protected override void RemoveItem(int index)
        {
            TreeGridNode node = this[index];
            if (node.IsShown)
                node.Hide();
            node.parent = null;
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, TreeGridNode node)
        {
            RemoveItem(index);
            InsertItem(index, node);
        }

        protected override void ClearItems()
        {
            for (int i = Count - 1; i >= 0; i--)
                RemoveItem(i);
        }
    }

    /// <summary>Text column whose cells draw the tree; DefaultNodeImage is drawn for nodes without an image.</summary>
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        public TreeGridColumn()
        {
            CellTemplate = new TreeGridCell();
        }

        [DefaultValue(null)]
        public Image DefaultNodeImage { get; set; }

        public override object Clone()
        {
            TreeGridColumn column = (TreeGridColumn)base.Clone();
            column.DefaultNodeImage = DefaultNodeImage;
            return column;
        }
    }

    /// <summary>
    /// Text cell of the tree column: indents by node level and draws the lines, the +/- glyph and
    /// the node image; a click on the glyph expands or collapses the node.
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        private const int IndentWidth = 20;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridNode node = OwningRow as TreeGridNode;
            if (node == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            TreeGridColumn column = OwningColumn as TreeGridColumn;
            Image nodeImage = node.Image ?? (column != null ? column.DefaultNodeImage : null);
            int level = node.Level;
            int glyphLeft = cellBounds.Left + level * IndentWidth;
            int textIndent = (level + 1) * IndentWidth + (nodeImage != null ? nodeImage.Width + 2 : 0);
            DataGridViewCellStyle style = new DataGridViewCellStyle(cellStyle);
            style.Padding = new Padding(textIndent, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, style, advancedBorderStyle, paintParts);

            int midX = glyphLeft + IndentWidth / 2;
            int midY = cellBounds.Top + cellBounds.Height / 2;
            if (node.ParentTreeGrid != null && node.ParentTreeGrid.ShowLines)
            {
                using (Pen pen = new Pen(SystemColors.ControlDark) { DashStyle = DashStyle.Dot })
                {
                    graphics.DrawLine(pen, midX, cellBounds.Top, midX, IsLastChild(node) ? midY : cellBounds.Bottom);
                    graphics.DrawLine(pen, midX, midY, glyphLeft + IndentWidth, midY);
                    for (TreeGridNode ancestor = node.Parent; ancestor != null; ancestor = ancestor.Parent)
                    {
                        int x = cellBounds.Left + ancestor.Level * IndentWidth + IndentWidth / 2;
                        if (!IsLastChild(ancestor))
                            graphics.DrawLine(pen, x, cellBounds.Top, x, cellBounds.Bottom);
                    }
                }
            }
            if (node.HasChildren)
            {
                Rectangle box = new Rectangle(midX - 4, midY - 4, 8, 8);
                graphics.FillRectangle(SystemBrushes.Window, box);
                graphics.DrawRectangle(SystemPens.ControlDark, box);
                graphics.DrawLine(SystemPens.ControlText, box.Left + 2, midY, box.Right - 2, midY);
                if (!node.IsExpanded)
                    graphics.DrawLine(SystemPens.ControlText, midX, box.Top + 2, midX, box.Bottom - 2);
            }
            if (nodeImage != null)
                graphics.DrawImage(nodeImage, glyphLeft + IndentWidth, midY - nodeImage.Height / 2, nodeImage.Width, nodeImage.Height);
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            TreeGridNode node = OwningRow as TreeGridNode;
            if (node != null && node.HasChildren && e.Button == MouseButtons.Left)
            {
                int glyphLeft = node.Level * IndentWidth;
                if (e.X >= glyphLeft && e.X < glyphLeft + IndentWidth)
                {
                    if (node.IsExpanded)
                        node.Collapse();
                    else
                        node.Expand();
                    return;
                }
            }
            base.OnMouseDown(e);
        }

        private static bool IsLastChild(TreeGridNode node)
        {
            TreeGridNodeCollection siblings = node.parent.Nodes;
            return siblings[siblings.Count - 1] == node;
        }
    }
}
