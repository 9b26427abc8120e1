namespace storm.controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Column header cell that shows and edits a filter of its column, when the column is an
    /// <see cref="IFilterColumn"/> with a <see cref="FilterType"/> other than None: a button at the
    /// right of the header opens the filter, and the grid shows only the rows that every set
    /// filter of its columns lets through.
    /// </summary>
    public class DataGridViewHeaderCellEx : DataGridViewColumnHeaderCell
    {
        private const int ButtonSize = 12;

        /// <summary>
        /// The filter's text or picked value; null when no filter is set.
        /// </summary>
        private string filterValue;

        /// <summary>
        /// The grid whose header clicks the cell listens to.
        /// </summary>
        private DataGridView listenedGrid;

        /// <summary>
        /// The bound list whose reset applies the filters again.
        /// </summary>
        private CurrencyManager listenedList;

        /// <summary>
        /// The filter's drop-down menu, made on first use.
        /// </summary>
        private ContextMenuStrip filterMenu;

        /// <summary>
        /// Raised when the filter is set, changed or cleared.
        /// </summary>
        public event EventHandler FilterUsed;

        /// <summary>
        /// True while a filter is set.
        /// </summary>
        public bool IsFilter
        {
            get { return filterValue != null; }
        }

        /// <summary>
        /// Clears the filter and shows the rows it hid.
        /// </summary>
        public void ClearFilter()
        {
            SetFilter(null);
        }

        private FilterType FilterType
        {
            get
            {
                IFilterColumn column = OwningColumn as IFilterColumn;
                return column == null ? FilterType.None : column.FilterType;
            }
        }

        private void SetFilter(string value)
        {
            if (value == filterValue)
                return;
            filterValue = value;
            if (DataGridView != null)
            {
                DataGridView.DataBindingComplete -= Grid_DataBindingComplete;
                DataGridView.DataBindingComplete += Grid_DataBindingComplete;
                ListenToList(DataGridView);
                ApplyFilters(DataGridView);
                DataGridView.InvalidateCell(this);
            }
            if (FilterUsed != null)
                FilterUsed(this, EventArgs.Empty);
        }

        /// <summary>
        /// True if the row's cell of this column passes the filter.
        /// </summary>
        private bool Matches(DataGridViewRow row)
        {
            string text = Convert.ToString(row.Cells[ColumnIndex].FormattedValue);
            if (FilterType == FilterType.Text)
                return text.IndexOf(filterValue, StringComparison.CurrentCultureIgnoreCase) >= 0;
            return text == filterValue;
        }

        /// <summary>
        /// Rows come back visible when the grid is bound again, so the filters are applied again.
        /// </summary>
        private static void Grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ApplyFilters((DataGridView)sender);
        }

        /// <summary>
        /// Not every runtime raises DataBindingComplete when the bound list is reset, so the
        /// list's reset applies the filters again too.
        /// </summary>
        private void ListenToList(DataGridView grid)
        {
            if (listenedList != null)
                listenedList.ListChanged -= List_ListChanged;
            listenedList = grid.DataSource != null && grid.BindingContext != null
                ? grid.BindingContext[grid.DataSource, grid.DataMember] as CurrencyManager : null;
            if (listenedList != null)
                listenedList.ListChanged += List_ListChanged;
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset && DataGridView != null)
                ApplyFilters(DataGridView);
        }

        /// <summary>
        /// Shows each row that all the set filters of the grid's columns let through and hides the others.
        /// </summary>
        private static void ApplyFilters(DataGridView grid)
        {
            List<DataGridViewHeaderCellEx> filters = new List<DataGridViewHeaderCellEx>();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                DataGridViewHeaderCellEx header = column.HeaderCell as DataGridViewHeaderCellEx;
                if (header != null && header.IsFilter && header.FilterType != FilterType.None)
                    filters.Add(header);
            }

            List<DataGridViewRow> shown = new List<DataGridViewRow>();
            List<DataGridViewRow> hidden = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                bool visible = true;
                foreach (DataGridViewHeaderCellEx filter in filters)
                {
                    if (!filter.Matches(row))
                    {
                        visible = false;
                        break;
                    }
                }
                (visible ? shown : hidden).Add(row);
            }

            foreach (DataGridViewRow row in shown)
                row.Visible = true;

            // The row at the currency manager's position cannot be hidden, so the position first
            // moves to the first shown row; when no row is shown, that one row stays.
            CurrencyManager manager = null;
            if (grid.DataSource != null && grid.BindingContext != null)
                manager = grid.BindingContext[grid.DataSource, grid.DataMember] as CurrencyManager;
            int position = manager != null ? manager.Position : -1;
            if (position >= 0 && position < grid.Rows.Count && hidden.Contains(grid.Rows[position]))
            {
                if (shown.Count > 0)
                {
                    grid.CurrentCell = null;
                    manager.Position = shown[0].Index;
                    foreach (DataGridViewCell cell in shown[0].Cells)
                    {
                        if (cell.Visible)
                        {
                            grid.CurrentCell = cell;
                            break;
                        }
                    }
                }
                else
                {
                    hidden.Remove(grid.Rows[position]);
                }
            }
            if (grid.CurrentCell != null && hidden.Contains(grid.Rows[grid.CurrentCell.RowIndex]))
                grid.CurrentCell = null;
            foreach (DataGridViewRow row in hidden)
            {
                row.Selected = false;
                row.Visible = false;
            }
        }

        /// <summary>
        /// Bounds of the filter button, relative to the cell.
        /// </summary>
        private static Rectangle GetButtonBounds(Size cellSize)
        {
            return new Rectangle(cellSize.Width - ButtonSize - 4, (cellSize.Height - ButtonSize) / 2, ButtonSize, ButtonSize);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle, paintParts);
            if (FilterType == FilterType.None)
                return;

            // The button is a funnel: filled while a filter is set, outlined otherwise.
            Rectangle button = GetButtonBounds(cellBounds.Size);
            button.Offset(cellBounds.Location);
            Point[] funnel = new Point[]
            {
                new Point(button.Left, button.Top + 2),
                new Point(button.Right, button.Top + 2),
                new Point(button.Left + ButtonSize / 2 + 1, button.Top + ButtonSize / 2 + 1),
                new Point(button.Left + ButtonSize / 2 + 1, button.Bottom),
                new Point(button.Left + ButtonSize / 2 - 1, button.Bottom - 2),
                new Point(button.Left + ButtonSize / 2 - 1, button.Top + ButtonSize / 2 + 1),
            };
            if (IsFilter)
                graphics.FillPolygon(SystemBrushes.Highlight, funnel);
            else
                graphics.DrawPolygon(SystemPens.ControlDarkDark, funnel);
        }

        /// <summary>
        /// The header listens to its grid's header clicks, since not every runtime passes a
        /// header cell its own mouse events.
        /// </summary>
        protected override void OnDataGridViewChanged()
        {
            if (listenedGrid != null)
                listenedGrid.ColumnHeaderMouseClick -= Grid_ColumnHeaderMouseClick;
            listenedGrid = DataGridView;
            if (listenedGrid != null)
                listenedGrid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            base.OnDataGridViewChanged();
        }

        /// <summary>
        /// A left click on the filter button opens the filter.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex != ColumnIndex || e.Button != MouseButtons.Left || FilterType == FilterType.None)
                return;
            Rectangle header = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
            if (GetButtonBounds(header.Size).Contains(e.X, e.Y))
                ShowFilterMenu(new Point(header.Left, header.Bottom));
        }

        /// <summary>
        /// Opens the filter under the header: for <see cref="FilterType.Text"/> a text box, where
        /// Enter sets the typed text (an empty text clears the filter) and Escape leaves; for
        /// <see cref="FilterType.List"/> a menu of the column's values and "(All)", which clears it.
        /// </summary>
        private void ShowFilterMenu(Point location)
        {
            if (FilterType == FilterType.Text)
                ShowTextFilter(location);
            else
                ShowListFilter(location);
        }

        private void ShowTextFilter(Point location)
        {
            Form box = new Form();
            box.FormBorderStyle = FormBorderStyle.None;
            box.ShowInTaskbar = false;
            box.StartPosition = FormStartPosition.Manual;
            TextBox text = new TextBox();
            text.Dock = DockStyle.Fill;
            text.Text = filterValue ?? string.Empty;
            box.Controls.Add(text);
            box.ClientSize = new Size(Math.Max(120, OwningColumn.Width), text.PreferredHeight);
            box.Location = DataGridView.PointToScreen(location);

            bool closing = false;
            EventHandler close = delegate
            {
                if (closing)
                    return;
                closing = true;
                box.Close();
            };
            text.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    string value = text.Text;
                    close(box, EventArgs.Empty);
                    SetFilter(value.Length == 0 ? null : value);
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    e.SuppressKeyPress = true;
                    close(box, EventArgs.Empty);
                }
            };
            box.Deactivate += close;
            box.Show(DataGridView.FindForm());
            text.SelectAll();
            text.Focus();
        }

        private void ShowListFilter(Point location)
        {
            // One menu serves every opening; its items are made anew each time.
            if (filterMenu == null)
                filterMenu = new ContextMenuStrip();
            ContextMenuStrip menu = filterMenu;
            ToolStripItem[] oldItems = new ToolStripItem[menu.Items.Count];
            menu.Items.CopyTo(oldItems, 0);
            menu.Items.Clear();
            foreach (ToolStripItem item in oldItems)
                item.Dispose();

            ToolStripMenuItem clear = new ToolStripMenuItem("(All)");
            clear.Checked = !IsFilter;
            clear.Click += delegate { SetFilter(null); };
            menu.Items.Add(clear);

            SortedDictionary<string, bool> values = new SortedDictionary<string, bool>();
            foreach (DataGridViewRow row in DataGridView.Rows)
                if (!row.IsNewRow)
                    values[Convert.ToString(row.Cells[ColumnIndex].FormattedValue)] = true;
            foreach (string value in values.Keys)
            {
                string picked = value;
                ToolStripMenuItem item = new ToolStripMenuItem(value.Length == 0 ? "(Blank)" : value);
                item.Checked = picked == filterValue;
                item.Click += delegate { SetFilter(picked); };
                menu.Items.Add(item);
            }
            menu.Show(DataGridView, location);
        }
    }
}
