namespace storm.controls.planningGrid
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Selected cells of a planning grid: a union of rectangles of cells, in grid (shown) coordinates.
    /// </summary>
    public sealed class CellSelection
    {
        /// <summary>
        /// Each rectangle is kept as its two corner cells, in the order they were given.
        /// </summary>
        private readonly List<KeyValuePair<CellLocation, CellLocation>> areas = new List<KeyValuePair<CellLocation, CellLocation>>();

        /// <summary>
        /// Raised when the selection changes.
        /// </summary>
        internal event EventHandler Changed;

        /// <summary>
        /// True if at least one cell is selected.
        /// </summary>
        public bool HasSelection
        {
            get { return this.areas.Count > 0; }
        }

        /// <summary>
        /// The selected cells, each once, by column and within a column by row.
        /// </summary>
        public IEnumerable<CellLocation> Cells
        {
            get
            {
                SortedDictionary<int, SortedDictionary<int, bool>> cells = new SortedDictionary<int, SortedDictionary<int, bool>>();
                foreach (KeyValuePair<CellLocation, CellLocation> area in this.areas)
                {
                    for (int column = Math.Min(area.Key.Column, area.Value.Column); column <= Math.Max(area.Key.Column, area.Value.Column); column++)
                    {
                        SortedDictionary<int, bool> rows;
                        if (!cells.TryGetValue(column, out rows))
                        {
                            rows = new SortedDictionary<int, bool>();
                            cells.Add(column, rows);
                        }
                        for (int row = Math.Min(area.Key.Row, area.Value.Row); row <= Math.Max(area.Key.Row, area.Value.Row); row++)
                            rows[row] = true;
                    }
                }
                foreach (KeyValuePair<int, SortedDictionary<int, bool>> column in cells)
                    foreach (int row in column.Value.Keys)
                        yield return new CellLocation(row, column.Key);
            }
        }

        /// <summary>
        /// True if the cell is selected.
        /// </summary>
        internal bool Contains(CellLocation cell)
        {
            foreach (KeyValuePair<CellLocation, CellLocation> area in this.areas)
            {
                if (cell.Row >= Math.Min(area.Key.Row, area.Value.Row) && cell.Row <= Math.Max(area.Key.Row, area.Value.Row)
                    && cell.Column >= Math.Min(area.Key.Column, area.Value.Column) && cell.Column <= Math.Max(area.Key.Column, area.Value.Column))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Drops all the selected cells.
        /// </summary>
        internal void Clear()
        {
            if (this.areas.Count == 0)
                return;
            this.areas.Clear();
            this.OnChanged();
        }

        /// <summary>
        /// Adds the rectangle between two corner cells.
        /// </summary>
        internal void Add(CellLocation from, CellLocation to)
        {
            this.areas.Add(new KeyValuePair<CellLocation, CellLocation>(from, to));
            this.OnChanged();
        }

        /// <summary>
        /// Moves the second corner of the rectangle added last; adds the rectangle when there is none.
        /// </summary>
        internal void ExtendLast(CellLocation from, CellLocation to)
        {
            if (this.areas.Count == 0)
            {
                this.Add(from, to);
                return;
            }
            this.areas[this.areas.Count - 1] = new KeyValuePair<CellLocation, CellLocation>(from, to);
            this.OnChanged();
        }

        private void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }
    }
}
