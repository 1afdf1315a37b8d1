/*
 * Builds a small TreeGridView with a tree column and a value column, then checks which nodes
 * appear as grid rows as nodes are expanded, collapsed, added, removed or clicked. It also edits
 * numeric and IP cells through their editing controls. Nodes are created with Add and read back by
 * Rows, which lists the first-column text of every row in display order. Edit drives one cell
 * through BeginEdit, the editing control's Text and EndEdit, so the cell's own range rules decide
 * the stored value.
 */
using System.Linq;
using System.Windows.Forms;
using PTKGenericCommonUI.Controls.IPAddressCell;
using PTKGenericCommonUI.Controls.NumericUpDownCell;
using PTKGenericCommonUI.Controls.TreeGridView;
using Xunit;

namespace DtmUi.Tests.CommonUI
{
    /// <summary>The common UI library's tree grid and editing cells, driven the way the offline UI's grids drive them.</summary>
    public class CommonUITests
    {
        /// <summary>
        /// Column 0 is the tree column, which is why Add writes the name into Cells[0] and Rows
        /// reads it back from there.
        /// </summary>
        private class Grid : TreeGridView
        {
            public Grid()
            {
                Columns.Add(new TreeGridColumn { Name = "Name" });
                Columns.Add(new DataGridViewTextBoxColumn { Name = "Value" });
            }

            public void LeftMouseDown(int row, int x)
            {
                // Simulates a left press in column 0 at horizontal offset x and vertical offset 5;
                // the tests expect x = 10 to toggle the node and x = 60 not to.
                OnCellMouseDown(new DataGridViewCellMouseEventArgs(0, row, x, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            }
        }

        /// <summary>
        /// The node is tied to the grid before it joins a collection, and returning it lets a test
        /// hang children off it.
        /// </summary>
        private static TreeGridNode Add(TreeGridNodeCollection nodes, TreeGridView grid, string name)
        {
            var node = new TreeGridNode(grid);
            node.Cells[0].Value = name;
            nodes.Add(node);
            return node;
        }

        private static string Rows(TreeGridView grid)
        {
            // Walks only the rows the grid has, in order, so children of a collapsed node are
            // absent: with A collapsed the result is "A,B", after expanding it "A,A1,A2,B".
            return string.Join(",", Enumerable.Range(0, grid.Rows.Count).Select(i => grid.GetNodeForRow(i).Cells[0].Value));
        }

        /// <summary>Edits the cell's value through its editing control, as a user would.</summary>
        private static void Edit<TEditor>(DataGridView grid, DataGridViewCell cell, string text) where TEditor : Control
        {
            grid.CurrentCell = cell;
            Assert.True(grid.BeginEdit(false));
            Assert.IsType<TEditor>(grid.EditingControl).Text = text;
            grid.EndEdit();
            // CancelEdit follows so that a value EndEdit refused, which may leave the cell in edit
            // mode, is discarded before the next call; after a successful commit it has nothing to
            // undo.
            grid.CancelEdit();
        }

        [Fact]
        public void ExpandingShowsChildRowsAfterTheParentAndCollapsingHidesThem()
        {
            var grid = new Grid();
            var a = Add(grid.Nodes, grid, "A");
            Add(grid.Nodes, grid, "B");
            var a1 = Add(a.Nodes, grid, "A1");
            var a2 = Add(a.Nodes, grid, "A2");
            Add(a2.Nodes, grid, "A2x");
            // The value cell is swapped before A1 ever has a row; the check after expanding shows
            // the swap is carried onto row 1.
            a1.Cells[1] = new NumericUpDownCell();
            Assert.Equal("A,B", Rows(grid));
            // A child of a collapsed node owns no grid row, so its RowIndex is -1.
            Assert.Equal(-1, a1.RowIndex);

            a.Expand();
            Assert.Equal("A,A1,A2,B", Rows(grid));
            Assert.IsType<NumericUpDownCell>(grid.Rows[1].Cells[1]);
            // Expanding A inserts its children directly after it and pushes B down: A1 to row 1,
            // A2 to row 2, B to row 3.
            Assert.Equal(2, a2.RowIndex);
            Assert.Same(a2, grid.GetNodeForRow(2));
            Assert.Same(a, a2.Parent);
            Assert.Null(a.Parent);

            a2.Expand();
            Assert.Equal("A,A1,A2,A2x,B", Rows(grid));
            // Collapsing A hides its grandchild A2x as well, not just its direct children.
            a.Collapse();
            Assert.Equal("A,B", Rows(grid));
            Assert.Equal(-1, a2.RowIndex);
            // A2 keeps its own expanded state while its parent is collapsed.
            a.Expand();
            Assert.Equal("A,A1,A2,A2x,B", Rows(grid));
        }

        [Fact]
        public void NodeAddedToAnExpandedParentFollowsItsLastShownDescendantAndRemovingDropsItsRows()
        {
            var grid = new Grid();
            var a = Add(grid.Nodes, grid, "A");
            Add(grid.Nodes, grid, "B");
            var a1 = Add(a.Nodes, grid, "A1");
            Add(a1.Nodes, grid, "A1x");
            a.Expand();
            a1.Expand();

            // A2 is placed after A's last shown descendant, here A1x, not directly after A1.
            Add(a.Nodes, grid, "A2");
            Assert.Equal("A,A1,A1x,A2,B", Rows(grid));
            // Removing A1 drops both its row and the row of its shown child A1x.
            a.Nodes.RemoveAt(0);
            Assert.Equal("A,A2,B", Rows(grid));
        }

        [Fact]
        public void ClickOnTheGlyphTogglesTheNodeAndClickOnTheTextDoesNot()
        {
            var grid = new Grid();
            var a = Add(grid.Nodes, grid, "A");
            Add(a.Nodes, grid, "A1");

            // x = 10 hits the glyph and expands A; x = 60 lands on the text and leaves A expanded;
            // the next glyph click collapses it.
            grid.LeftMouseDown(0, 10);
            Assert.Equal("A,A1", Rows(grid));
            grid.LeftMouseDown(0, 60);
            Assert.True(a.IsExpanded);
            grid.LeftMouseDown(0, 10);
            Assert.Equal("A", Rows(grid));
        }

        [Fact]
        public void NumericCellKeepsTheEditedValueWithinMinimumAndMaximum()
        {
            using (var form = new Form())
            {
                var grid = new Grid { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                // The grid sits on a shown form, as it does in the UI, before any cell is edited.
                form.Show();
                var row = Add(grid.Nodes, grid, "RPI");
                var cell = new NumericUpDownCell { Minimum = 4, Maximum = 500, ChangeInterval = 1 };
                row.Cells[1] = cell;
                cell.Value = "10";

                // Values outside 4..500 are pulled to the nearest bound: 900 becomes 500 and 2
                // becomes 4, while 250 is kept. The cell stores the result as a string.
                Edit<NumericUpDownEditingControl>(grid, cell, "900");
                Assert.Equal("500", cell.Value);
                Edit<NumericUpDownEditingControl>(grid, cell, "2");
                Assert.Equal("4", cell.Value);
                Edit<NumericUpDownEditingControl>(grid, cell, "250");
                Assert.Equal("250", cell.Value);
            }
        }

        [Fact]
        public void IpCellRefusesAnAddressOutsideMinIPValueToMaxIPValue()
        {
            using (var form = new Form())
            {
                var grid = new Grid { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                form.Show();
                int errors = 0;
                // Handling DataError counts each refused value and also keeps the grid from
                // showing its default error dialog.
                grid.DataError += (sender, e) => errors++;
                var row = Add(grid.Nodes, grid, "DNS");
                var cell = new IPAddressCell { MinIPValue = "192.168.1.1", MaxIPValue = "192.168.1.254" };
                row.Cells[1] = cell;
                cell.Value = "192.168.1.10";

                Edit<IPAddressEditingControl>(grid, cell, "192.168.2.1");
                Assert.Equal("192.168.1.10", cell.Value);
                Assert.Equal(1, errors);
                Edit<IPAddressEditingControl>(grid, cell, "192.168.1.20");
                Assert.Equal("192.168.1.20", cell.Value);
            }
        }
    }
}
