namespace storm.controls
{
    using System;
    using System.Collections.Generic;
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
        public void ClearFilters()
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

            // A row held by the currency manager's position cannot be hidden while bound, so the
            // binding is suspended around the change and the current cell leaves a row to hide.
            CurrencyManager manager = null;
            if (grid.DataSource != null && grid.BindingContext != null)
                manager = grid.BindingContext[grid.DataSource, grid.DataMember] as CurrencyManager;
            if (manager != null)
                manager.SuspendBinding();
            try
            {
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
                    if (row.Visible == visible)
                        continue;
                    if (!visible && grid.CurrentCell != null && grid.CurrentCell.RowIndex == row.Index)
                        grid.CurrentCell = null;
                    row.Visible = visible;
                }
            }
            finally
            {
                if (manager != null)
                    manager.ResumeBinding();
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

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (DataGridView != null && FilterType != FilterType.None && e.Button == MouseButtons.Left)
            {
                Rectangle header = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
                if (GetButtonBounds(header.Size).Contains(e.X, e.Y))
                {
                    ShowFilterMenu(new Point(header.Left, header.Bottom));
                    return;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Opens the filter under the header: a text box for <see cref="FilterType.Text"/>, the
        /// column's values for <see cref="FilterType.List"/>, and an item that clears the filter.
        /// </summary>
        private void ShowFilterMenu(Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Closed += delegate { menu.BeginInvoke(new MethodInvoker(menu.Dispose)); };

            ToolStripMenuItem clear = new ToolStripMenuItem("(All)");
            clear.Checked = !IsFilter;
            clear.Click += delegate { SetFilter(null); };
            menu.Items.Add(clear);

            if (FilterType == FilterType.Text)
            {
                ToolStripTextBox text = new ToolStripTextBox();
                text.Text = filterValue ?? string.Empty;
                text.KeyDown += delegate(object sender, KeyEventArgs e)
                {
                    if (e.KeyCode != Keys.Enter)
                        return;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    SetFilter(text.Text.Length == 0 ? null : text.Text);
                    menu.Close();
                };
                menu.Items.Add(text);
                menu.Opened += delegate { text.Focus(); };
            }
            else
            {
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
            }
            menu.Show(DataGridView, location);
        }
    }
}
