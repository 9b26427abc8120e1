namespace storm.controls.planningGrid
{
    using System;

    /// <summary>
    /// The media plan that a <see cref="PlanningGrid"/> shows (its <see cref="PlanningGrid.MediaPlan"/>):
    /// rows of blocks by time, columns by day, and what each cell draws. Rows and columns are
    /// addressed by their real indices; the grid maps its shown rows and columns onto them.
    /// </summary>
    public interface IPlanningGridSource
    {
        /// <summary>
        /// Number of real rows.
        /// </summary>
        int RowsCount { get; }

        /// <summary>
        /// Number of real columns.
        /// </summary>
        int ColumnsCount { get; }

        /// <summary>
        /// Version of the blocks the grid shows; its trailers are drawn in the colour of this version
        /// (<see cref="PlanningGrid.GetRealVersionColor"/>).
        /// </summary>
        int CurrentVersion { get; }

        /// <summary>
        /// True if the grid shows the row; a hidden row gets no grid row.
        /// </summary>
        bool IsRowShown(int row);

        /// <summary>
        /// True if the grid shows the column; a hidden column gets no grid column.
        /// </summary>
        bool IsColumnShown(int column);

        /// <summary>
        /// Text of the row header, for example the time of the blocks of the row.
        /// </summary>
        string GetRowHeader(int row);

        /// <summary>
        /// Day of the column; Saturday and Sunday are drawn in the weekend colour.
        /// </summary>
        DateTime GetColumnDate(int column);

        /// <summary>
        /// True if the day of the column is closed; its cells are drawn in the closed day colour.
        /// </summary>
        bool IsColumnClosed(int column);

        /// <summary>
        /// What the cell draws; null if the cell has no block.
        /// </summary>
        MediaBlockInfo GetBlockInfo(int row, int column);

        /// <summary>
        /// Raised when anything that the grid reads changes; the grid reads it all again.
        /// </summary>
        event EventHandler Changed;
    }
}
