/*
 * Drives the control library through its public members and through protected input handlers made
 * reachable by small subclasses, so keys, mouse presses, clicks and header clicks can be fed
 * without a real user. The run-length array and the immutable list are checked directly. The
 * planning grid reads a fixed four-by-four source in which some rows and columns are hidden, and
 * is checked for index mapping, keyboard movement, mouse bindings and its reaction to a source
 * change. The filterable grid column, the criteria filter and the progress control are each placed
 * on a shown form first, so that handles and layout exist before the asserts run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using storm.controls;
using storm.controls.PowerCollections;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    public class ControlLibraryTests
    {
        /// <summary>
        /// Turns each run into "index:count" and joins them with spaces, so a whole run layout is
        /// compared as one string; a single run of ten elements starting at 10 reads "10:10".
        /// </summary>
        private static string Ranges(IEnumerable<ListRange> ranges)
        {
            return string.Join(" ", ranges.Select(r => r.Index + ":" + r.Count));
        }

        [Fact]
        public void RleArrayKeepsRunsCompressedAtItsIndexOffset()
        {
            // The two arguments are the first and last index, so the array spans indices 10 to 19,
            // which is ten elements held as one run of the default 0.
            var array = new RleArray<int>(10, 19);
            Assert.Equal("10:10", Ranges(array.AllRanges));

            // Writing 5 at indices 12, 13 and 14 splits the single run into three: two zeros,
            // three fives and the five trailing zeros.
            array.Fill(5, 12, 3);
            Assert.Equal("10:2 12:3 15:5", Ranges(array.AllRanges));
            Assert.Equal(5, array[14]);
            Assert.Equal(0, array[15]);

            // Index 15 sits next to the run of fives, so that run grows to four and the trailing
            // zero run shrinks to start at 16, rather than a fourth run appearing.
            array[15] = 5;
            Assert.Equal("10:2 12:4 16:4", Ranges(array.AllRanges));
            Assert.Equal("12:4", Ranges(array.RangesOf(5)));
            Assert.Equal(new[] { 12, 13, 14, 15 }, array.IndicesOf(5));
            // IsPlain holds when the whole range lies in one run; indices 11 and 12 straddle the
            // zero run and the run of fives, so the second call is false.
            Assert.True(array.IsPlain(12, 4));
            Assert.False(array.IsPlain(11, 2));

            // A zero at 13 cuts the run of fives into 12:1 and 14:2, and the new zero forms its
            // own run 13:1 because neither neighbour holds 0.
            array[13] = 0;
            Assert.Equal("10:2 12:1 13:1 14:2 16:4", Ranges(array.AllRanges));
            Assert.Equal(new[] { 0, 5 }, array.GetDifferentValues().OrderBy(v => v));

            // Mapping every value in 10 to 13 to 5 makes indices 10 to 15 all equal, so the four
            // runs there merge into one run of six.
            array.Convert(new ListRange(10, 4), v => 5);
            Assert.Equal("10:6 16:4", Ranges(array.AllRanges));
            // SetOf gives one flag per element counted from the first index, here true for 10 to
            // 15 and false for 16 to 19.
            Assert.Equal(new[] { true, true, true, true, true, true, false, false, false, false }, array.SetOf(5));
            Assert.Equal(19, array.LastIndex);
        }

        [Fact]
        public void RleArraysAreEqualOnlyAtTheSameOffset()
        {
            // a spans 0 to 4 by its first and last index, and b spans the same five elements given
            // as a range, so both share one offset.
            var a = new RleArray<int>(0, 4);
            var b = new RleArray<int>(new ListRange(0, 5));
            var c = new RleArray<int>(1, 5);
            // a is filled in one call while b is written one index at a time; both end with 3 at
            // indices 1 and 2, so equality depends on content and offset, not on how the runs were
            // built.
            a.Fill(3, 1, 2);
            b[1] = 3;
            b[2] = 3;
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            // Within its own span, c holds 3 at the same relative positions as a, but c starts at
            // 1, so the shifted offset alone makes the arrays unequal.
            c.Fill(3, 2, 2);
            Assert.False(a.Equals(c));
        }

        [Fact]
        public void ImmutableListKeepsItsOwnCopy()
        {
            var source = new List<int> { 1, 2, 3 };
            // The list copies the source when it is built, so the later Add is not seen, and
            // ToArray hands out a separate array, so writing into it changes nothing.
            var list = new ImmutableList<int>(source);
            source.Add(4);
            list.ToArray()[0] = 9;
            Assert.Equal(new[] { 1, 2, 3 }, list);
        }
            /// <summary>
        /// Four rows by four days from Monday 2026-01-05; row 1 and column 2 are hidden.
        /// </summary>
        private class Source : IPlanningGridSource
        {
            /// <summary>
            /// Rows at or beyond this count are hidden in addition to row 1; lowering it and
            /// calling RaiseChanged stands for a change in the plan.
            /// </summary>
            public int ShownRows = 4;
            public int RowsCount { get { return 4; } }
            public int ColumnsCount { get { return 4; } }
            public int CurrentVersion { get { return 0; } }
            /// <summary>
            /// With the defaults, rows 0, 2 and 3 and columns 0, 1 and 3 are shown.
            /// </summary>
            public bool IsRowShown(int row) { return row != 1 && row < ShownRows; }
            public bool IsColumnShown(int column) { return column != 2; }
            public string GetRowHeader(int row) { return row + ":00"; }
            public DateTime GetColumnDate(int column) { return new DateTime(2026, 1, 5).AddDays(column); }
            public bool IsColumnClosed(int column) { return false; }
            /// <summary>
            /// No cell carries block information, so the grid is exercised with empty cells only.
            /// </summary>
            public MediaBlockInfo GetBlockInfo(int row, int column) { return null; }
            public event EventHandler Changed;
            public void RaiseChanged() { Changed(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Exposes the grid's protected input handlers and takes shown cell coordinates instead of
        /// pixels.
        /// </summary>
        private class Grid : PlanningGrid
        {
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
            public void Press(MouseButtons button, int row, int column) { OnMouseDown(At(button, row, column)); }
            public void Click(MouseButtons button, int row, int column) { OnMouseClick(At(button, row, column)); }
            public void DoubleClick(MouseButtons button, int row, int column) { OnMouseDoubleClick(At(button, row, column)); }

            /// <summary>
            /// Rows are taken as Font.Height + 6 pixels tall below two header lines, and the added
            /// 3 keeps the point inside the row; with a font height of 13, row 1 lands at y = 32 +
            /// 19 + 3 = 54.
            /// </summary>
            private MouseEventArgs At(MouseButtons button, int row, int column)
            {
                // Cells start below two header lines and right of the 64 pixels of row headers.
                return new MouseEventArgs(button, 1, 64 + column * 76 + 60, Font.Height * 2 + 6 + row * (Font.Height + 6) + 3, 0);
            }
        }

        /// <summary>
        /// Attaches the source through MediaPlan and shows the form, so the grid has a handle and a
        /// size before any input arrives.
        /// </summary>
        private static Grid ShowGrid(Form form, Source source)
        {
            var grid = new Grid { Dock = DockStyle.Fill, MediaPlan = source };
            form.ClientSize = new Size(600, 300);
            form.Controls.Add(grid);
            form.Show();
            return grid;
        }

        /// <summary>
        /// Lists the selected cells as "row,column" in the order Selection.Cells yields them, which
        /// the asserts below show to be column by column.
        /// </summary>
        private static string Cells(PlanningGrid grid)
        {
            return string.Join(" ", grid.Selection.Cells.Select(c => c.Row + "," + c.Column));
        }

        [Fact]
        public void PlanningGridMapsShownCellsAndMovesTheActiveCellByKeys()
        {
            using (var form = new Form())
            {
                var source = new Source();
                var grid = ShowGrid(form, source);
                // Each mapping lists the real index of each shown index, so hidden row 1 and
                // hidden column 2 are skipped.
                Assert.Equal(new[] { 0, 2, 3 }, grid.RowMapping);
                Assert.Equal(new[] { 0, 1, 3 }, grid.ColumnMapping);
                // Shown row 1 is real row 2 and shown column 2 is real column 3.
                Assert.Equal(new CellLocation(2, 3), grid.GetRealLocation(new CellLocation(1, 2)));

                int changes = 0;
                grid.ActiveCellChanged += delegate { changes++; };
                // Assigning the same cell a second time raises ActiveCellChanged no more, so the
                // count stays at one.
                grid.ActiveCell = new CellLocation(0, 0);
                grid.ActiveCell = new CellLocation(0, 0);
                Assert.Equal(1, changes);

                // A plain arrow key moves the active cell without starting a selection.
                grid.Key(Keys.Down);
                Assert.Equal(new CellLocation(1, 0), grid.ActiveCell);
                Assert.False(grid.Selection.HasSelection);
                // Shift+arrows extend a selection anchored at (1,0): the first Shift+Down reaches
                // shown row 2, the second stays there because only three rows are shown, and
                // Shift+Right reaches column 1, so ActiveCellChanged fires three more times, for
                // four in all.
                grid.Key(Keys.Down | Keys.Shift);
                grid.Key(Keys.Down | Keys.Shift);
                grid.Key(Keys.Right | Keys.Shift);
                Assert.Equal(new CellLocation(2, 1), grid.ActiveCell);
                Assert.Equal("1,0 2,0 1,1 2,1", Cells(grid));
                Assert.Equal(4, changes);
                // Shift+Up shrinks the selection back to row 1 while keeping both columns.
                grid.Key(Keys.Up | Keys.Shift);
                Assert.Equal("1,0 1,1", Cells(grid));

                // End jumps to the last shown column in the same row and drops the selection.
                grid.Key(Keys.End);
                Assert.Equal(new CellLocation(1, 2), grid.ActiveCell);
                Assert.False(grid.Selection.HasSelection);

                // Hiding one more row drops the selection and an active cell beyond the shown rows.
                grid.Key(Keys.Left | Keys.Shift);
                // With ShownRows at 2 and row 1 always hidden, only row 0 remains, so the active
                // cell at shown row 1 has no place left.
                source.ShownRows = 2;
                source.RaiseChanged();
                Assert.Equal(new[] { 0 }, grid.RowMapping);
                Assert.False(grid.Selection.HasSelection);
                Assert.Equal(CellLocation.Empty, grid.ActiveCell);
            }
        }

        [Fact]
        public void PlanningGridRaisesOnlyTheActionBoundToTheButton()
        {
            using (var form = new Form())
            {
                var grid = ShowGrid(form, new Source());
                var mouse = new List<MouseAction>();
                var clicks = new List<string>();
                int menus = 0;
                // A left press starts a new selection and a right press adds to it; the middle
                // button is bound to nothing.
                grid.SetMouseActionBindings(new[]
                {
                    new MouseActionBinding(BaseGridMouseActions.NewSelection, new MouseButtonInfo(MouseButtons.Left, Keys.None)),
                    new MouseActionBinding(BaseGridMouseActions.AddSelection, new MouseButtonInfo(MouseButtons.Right, Keys.None)),
                });
                grid.SetClickActionBindings(new[]
                {
                    new ClickActionBinding(PlanningGridClickActions.AddTrailer, new MouseClickInfo(false, MouseButtons.Left, Keys.None)),
                    new ClickActionBinding(BaseGridClickActions.ShowContextMenu, new MouseClickInfo(false, MouseButtons.Right, Keys.None)),
                });
                // Marking AddSelection as handled makes the grid skip its own work for it, which
                // is why the right press leaves the active cell and the selection unchanged.
                grid.PerformingMouseAction += (s, e) => { mouse.Add(e.Action); e.Handled = e.Action == BaseGridMouseActions.AddSelection; };
                // Records each click action with the shown cell it happened on.
                grid.PerformingClickAction += (s, e) =>
                    clicks.Add((e.Action == PlanningGridClickActions.AddTrailer ? "add " : "menu ") + e.Location.Row + "," + e.Location.Column);
                grid.ShowingContextMenu += delegate { menus++; };

                grid.Press(MouseButtons.Left, 1, 1);
                Assert.Equal(new[] { BaseGridMouseActions.NewSelection }, mouse);
                Assert.Equal(new CellLocation(1, 1), grid.ActiveCell);
                grid.Press(MouseButtons.Middle, 2, 2);
                grid.Press(MouseButtons.Right, 2, 2);
                Assert.Equal(new[] { BaseGridMouseActions.NewSelection, BaseGridMouseActions.AddSelection }, mouse);
                Assert.Equal(new CellLocation(1, 1), grid.ActiveCell);
                Assert.False(grid.Selection.HasSelection);

                // Only the left click raises an action: the middle button is unbound, and the
                // double click does not match bindings made with false as their first argument.
                grid.Click(MouseButtons.Left, 2, 0);
                grid.Click(MouseButtons.Middle, 2, 0);
                grid.DoubleClick(MouseButtons.Left, 2, 0);
                Assert.Equal(new[] { "add 2,0" }, clicks);

                // A read-only grid performs no click action but the context menu, which makes the cell active.
                grid.ReadOnly = true;
                // The left click is ignored in read-only mode, while the right click still yields
                // the menu action, one ShowingContextMenu event and a new active cell.
                grid.Click(MouseButtons.Left, 2, 0);
                grid.Click(MouseButtons.Right, 2, 2);
                Assert.Equal(new[] { "add 2,0", "menu 2,2" }, clicks);
                Assert.Equal(1, menus);
                Assert.Equal(new CellLocation(2, 2), grid.ActiveCell);
            }
        }

        /// <summary>
        /// Feeds a left click to the column header handler; row index -1 is the header row in
        /// DataGridView's event arguments.
        /// </summary>
        private class FilterGrid : DataGridViewEx
        {
            public void ClickHeader(int column, int x, int y)
            {
                OnColumnHeaderMouseClick(new DataGridViewCellMouseEventArgs(column, -1, x, y, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)));
            }
        }

        /// <summary>
        /// Builds a one-column table with one row per name, in the given order and with duplicates
        /// kept.
        /// </summary>
        private static DataTable Table(params string[] names)
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            foreach (string name in names)
                table.Rows.Add(name);
            return table;
        }

        /// <summary>
        /// Reads the first cell of each visible row in grid order, so rows hidden by a filter drop
        /// out of the string.
        /// </summary>
        private static string Shown(DataGridView grid)
        {
            return string.Join(" ", grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void FilterColumnHidesTheRowsItDoesNotMatchUntilCleared()
        {
            using (var form = new Form())
            {
                // NotSortable keeps the header click from sorting, so row order stays as in the
                // table.
                var column = new DataGridViewTextBoxColumnEx { DataPropertyName = "Name", FilterType = FilterType.Text, Width = 120,
                    SortMode = DataGridViewColumnSortMode.NotSortable };
                var grid = new FilterGrid { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                var source = new BindingSource { DataSource = Table("Beta", "Alpha", "Gamma", "Alpha") };
                grid.Columns.Add(column);
                form.Controls.Add(grid);
                grid.DataSource = source;
                form.Show();
                int used = 0;
                column.FilterUsed += delegate { used++; };

                // Selecting row 2 also makes it the current row.
                grid.SelectRow(2);
                Assert.Equal(2, grid.GetFirstSelectedRowIndex());
                Assert.Equal(2, grid.CurrentCell.RowIndex);

                // The funnel at the header's right opens a text box; Enter filters by the typed text.
                Rectangle header = grid.GetCellDisplayRectangle(0, -1, false);
                // Clicks 10 pixels inside the header's right edge, at half its height, where the
                // funnel sits.
                grid.ClickHeader(0, header.Width - 10, header.Height / 2);
                // The filter text box opens as the one form owned by the test form.
                var box = form.OwnedForms.Single();
                var text = (TextBox)box.Controls[0];
                text.Text = "ALP";
                // OnKeyDown is protected on Control, so it is called by reflection to deliver
                // Enter as if typed.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(text, new object[] { new KeyEventArgs(Keys.Enter) });
                // "ALP" matches both Alpha rows regardless of case; the box closes, FilterUsed
                // fires once, and the current row moves off hidden Gamma to row 1, the first
                // Alpha.
                Assert.True(box.IsDisposed);
                Assert.Equal("Alpha Alpha", Shown(grid));
                Assert.True(column.IsFilter);
                Assert.Equal(1, used);
                Assert.Equal(1, grid.CurrentCell.RowIndex);

                // Row 0 is hidden by the filter, so selecting it leaves row 3 as the first
                // selected row.
                grid.SelectRow(3);
                grid.SelectRow(0);
                Assert.Equal(3, grid.GetFirstSelectedRowIndex());

                // A list bound anew, as the main window refreshes its grids, is filtered too.
                source.DataSource = Table("Delta", "Alpine", "Beta");
                // The new rows are filtered with the same text at once, and only Alpine matches.
                Assert.Equal("Alpine", Shown(grid));

                // Clearing shows every row again and fires FilterUsed a second time.
                column.ClearFilter();
                Assert.Equal("Delta Alpine Beta", Shown(grid));
                Assert.False(column.IsFilter);
                Assert.Equal(2, used);
                // With the filter gone, row 0 can be selected, and GetFirstSelectedRowIndex gives
                // 0 although row 2 was selected first.
                grid.SelectRow(2);
                grid.Rows[0].Selected = true;
                Assert.Equal(0, grid.GetFirstSelectedRowIndex());

                // A cloned column tells of its own header's filter once.
                var clone = (DataGridViewTextBoxColumnEx)column.Clone();
                int cloneUsed = 0;
                clone.FilterUsed += delegate { cloneUsed++; };
                // SetFilter is non-public on the header cell, so it is called by reflection to
                // apply a filter without opening the text box.
                typeof(DataGridViewHeaderCellEx).GetMethod("SetFilter", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(clone.HeaderCell, new object[] { "Beta" });
                Assert.Equal(1, cloneUsed);
            }
        }

        [Fact]
        public void DataGridViewFilterAddsTypedCriteriaToTheFilterTheSourceHad()
        {
            using (var form = new Form())
            {
                var table = new DataTable();
                table.Columns.Add("Air date", typeof(DateTime));
                table.Columns.Add("Kind", typeof(string));
                table.Rows.Add(new DateTime(2027, 3, 1), "Ad");
                table.Rows.Add(new DateTime(2027, 3, 2), "Ad");
                table.Rows.Add(new DateTime(2027, 3, 1), "News");
                table.Rows.Add(new DateTime(2027, 3, 1), "Show");
                // The source filter already drops the Show row before the grid's own filter is
                // involved.
                table.DefaultView.RowFilter = "Kind <> 'Show'";
                var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AutoGenerateColumns = false };
                foreach (DataColumn column in table.Columns)
                    grid.Columns.Add(new DataGridViewTextBoxColumn { Name = column.ColumnName, DataPropertyName = column.ColumnName,
                        SortMode = DataGridViewColumnSortMode.NotSortable });
                // The date column shows the same day-month-year format as the criterion text
                // written below.
                grid.Columns["Air date"].DefaultCellStyle.Format = "dd.MM.yyyy";
                form.Controls.Add(grid);
                grid.DataSource = table;
                form.Show();
                var filter = new DataGridViewFilter { Grid = grid };

                // Before any criteria are accepted, a refresh leaves the source's own filter.
                filter.RefreshFilter();
                Assert.Equal("Kind <> 'Show'", table.DefaultView.RowFilter);

                // The first NextMode opens criteria entry and creates the private filterTable,
                // read by reflection, whose first row takes one criterion per column.
                filter.NextMode();
                var criteria = (DataTable)typeof(DataGridViewFilter).GetField("filterTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filter);
                criteria.Rows[0]["Air date"] = "01.03.2027";
                // The second NextMode applies the criteria: the date keeps rows 0, 2 and 3, and
                // the source filter still drops row 3, leaving Ad and News.
                filter.NextMode();
                Assert.Equal(DataGridViewFilter.Mode.Filtered, filter.FilterMode);
                Assert.Equal(new[] { "Ad", "News" }, table.DefaultView.Cast<DataRowView>().Select(r => (string)r["Kind"]));
            }
        }

        [Fact]
        public void ProgressControlShowsItsButtonsSideBySideAndClicksOnlyEnabledOnes()
        {
            using (var form = new Form())
            {
                var progress = new ProgressControl { Size = new Size(300, 30) };
                form.Controls.Add(progress);
                form.Show();
                // CreateButton only makes a button in Awaiting status; nothing is placed on the
                // control until it joins Buttons.
                var first = progress.CreateButton();
                var second = progress.CreateButton();
                var third = progress.CreateButton();
                Assert.Empty(progress.Controls);
                Assert.Equal(ProgressStatus.Awaiting, first.Status);
                foreach (var button in new[] { first, second, third })
                    progress.Buttons.Add(button);
                // Three buttons share the 300-pixel width equally, so each is 100 wide, at 0, 100
                // and 200.
                Assert.Equal(new[] { 0, 100, 200 }, progress.Controls.Cast<Control>().Select(c => c.Left));
                Assert.All(progress.Controls.Cast<Control>(), c => Assert.Equal(100, c.Width));

                // The Current status shows in a bold font, and going back to Awaiting removes it.
                second.Status = ProgressStatus.Current;
                Assert.True(((Control)second).Font.Bold);
                second.Status = ProgressStatus.Awaiting;
                Assert.False(((Control)second).Font.Bold);

                var clicked = new List<object>();
                first.Click += (s, e) => clicked.Add(s);
                second.Click += (s, e) => clicked.Add(s);
                // PerformClick on a disabled button raises no Click, so only the first button is
                // recorded.
                second.Enabled = false;
                ((Button)first).PerformClick();
                ((Button)second).PerformClick();
                Assert.Equal(new object[] { first }, clicked);

                progress.Buttons.Remove(first);
                // With two buttons left, each takes half the width, so the second one starts at
                // 150.
                Assert.Equal(new[] { 0, 150 }, progress.Controls.Cast<Control>().Select(c => c.Left));
            }
        }
    }
}
