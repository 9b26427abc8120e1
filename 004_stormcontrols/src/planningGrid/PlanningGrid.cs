namespace storm.controls.planningGrid
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Drawn planning grid of the media plan editor: a column a day, a row a time of blocks, a cell
    /// a block drawn from its <see cref="MediaBlockInfo"/>. Cells are addressed in grid (shown)
    /// coordinates; <see cref="RowMapping"/> and <see cref="ColumnMapping"/> give the real row and
    /// column of the <see cref="MediaPlan"/> behind each, since hidden rows and columns get no
    /// grid row or column.
    /// </summary>
    public class PlanningGrid : Control
    {
        private const int RowHeaderWidth = 64;
        private const int ColumnWidth = 76;
        private const int CellPadding = 2;

        #region Fields
        private readonly VScrollBar verticalScrollBar = new VScrollBar();
        private readonly HScrollBar horizontalScrollBar = new HScrollBar();
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private readonly BrushCache brushes = new BrushCache(64);
        private readonly Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
        private readonly Dictionary<int, Color> versionColors = new Dictionary<int, Color>();
        private readonly Dictionary<int, PlanningGridTrailerStyle> trailerStyles = new Dictionary<int, PlanningGridTrailerStyle>();
        private readonly CellSelection selection = new CellSelection();

        private IPlanningGridSource mediaPlan;

        private List<int> rowMapping = new List<int>();
        private List<int> columnMapping = new List<int>();
        private ReadOnlyCollection<int> rowMappingView;
        private ReadOnlyCollection<int> columnMappingView;
        private string[] rowHeaders = new string[0];
        private DateTime[] columnDates = new DateTime[0];
        private bool[] closedColumns = new bool[0];

        /// <summary>
        /// Blocks of each grid column by grid row, read from the media plan when the column is
        /// first drawn; null for a column not read yet.
        /// </summary>
        private RleArray<MediaBlockInfo>[] columns = new RleArray<MediaBlockInfo>[0];

        private MouseActionBinding[] mouseActionBindings = new MouseActionBinding[0];
        private ClickActionBinding[] clickActionBindings = new ClickActionBinding[0];

        private CellLocation activeCell = CellLocation.Empty;
        private CellLocation anchorCell = CellLocation.Empty;
        private int trailerIndex = -1;
        private bool readOnly;

        private Color fullCellColor = Color.FromArgb(64, Color.Blue);
        private Color fullCellOutlineColor = Color.Black;
        private Color emptyCellColor = Color.White;
        private Color partialCellColor = Color.FromArgb(64, Color.Green);
        private Color disabledCellColor = Color.FromArgb(32, Color.Black);
        private Color conflictColor = Color.Red;
        private Color commaColor = SystemColors.WindowText;
        private Color weekendCellColor = Color.FromArgb(25, Color.Green);
        private Color closedDayCellColor = Color.FromArgb(200, 200, 200);

        // Mouse state between a press and its release.
        private bool selecting;
        private bool dragPending;
        private bool movedAway;
        private CellLocation pressedCell = CellLocation.Empty;
        private Point pressedPoint;
        #endregion

        /// <summary>
        /// Ctor.
        /// </summary>
        public PlanningGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            TabStop = true;
            BackColor = SystemColors.AppWorkspace;

            rowMappingView = rowMapping.AsReadOnly();
            columnMappingView = columnMapping.AsReadOnly();

            verticalScrollBar.TabStop = false;
            horizontalScrollBar.TabStop = false;
            verticalScrollBar.Scroll += delegate { Invalidate(); };
            horizontalScrollBar.Scroll += delegate { Invalidate(); };
            verticalScrollBar.ValueChanged += delegate { Invalidate(); };
            horizontalScrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(verticalScrollBar);
            Controls.Add(horizontalScrollBar);

            selection.Changed += delegate { Invalidate(); };
            LayoutScrollBars();
        }

        #region Events
        /// <summary>
        /// Raised when the active cell changes.
        /// </summary>
        public event EventHandler ActiveCellChanged;

        /// <summary>
        /// Raised before the context menu shows for a click on a cell outside its spots; handlers
        /// set up <see cref="ContextMenu"/>.
        /// </summary>
        public event EventHandler ShowingContextMenu;

        /// <summary>
        /// Raised before the context menu shows for a click on a spot (trailer) of a cell;
        /// <see cref="TrailerIndex"/> tells the spot. Handlers set up <see cref="ContextMenu"/>.
        /// </summary>
        public event EventHandler ShowingSpotContextMenu;

        /// <summary>
        /// Raised when a mouse press starts a bound mouse action (<see cref="SetMouseActionBindings"/>);
        /// <see cref="BaseGridMouseActions.BeginDragDrop"/> is raised once the mouse is dragged.
        /// A handled action skips the grid's own processing.
        /// </summary>
        public event EventHandler<MouseActionEventArgs> PerformingMouseAction;

        /// <summary>
        /// Raised when a click on a cell matches a bound click action (<see cref="SetClickActionBindings"/>).
        /// A handled action skips the grid's own processing.
        /// </summary>
        public event EventHandler<ClickActionEventArgs> PerformingClickAction;
        #endregion

        #region Properties
        /// <summary>
        /// The media plan the grid shows; null shows no cells.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public IPlanningGridSource MediaPlan
        {
            get { return mediaPlan; }
            set
            {
                if (mediaPlan == value)
                    return;
                if (mediaPlan != null)
                    mediaPlan.Changed -= MediaPlan_Changed;
                mediaPlan = value;
                if (mediaPlan != null)
                    mediaPlan.Changed += MediaPlan_Changed;
                ReadMediaPlan();
            }
        }

        /// <summary>
        /// Real row of each grid row.
        /// </summary>
        [Browsable(false)]
        public IList<int> RowMapping
        {
            get { return rowMappingView; }
        }

        /// <summary>
        /// Real column of each grid column.
        /// </summary>
        [Browsable(false)]
        public IList<int> ColumnMapping
        {
            get { return columnMappingView; }
        }

        /// <summary>
        /// The active cell, in grid coordinates; <see cref="CellLocation.Empty"/> for none.
        /// Setting it scrolls the cell into view and raises <see cref="ActiveCellChanged"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CellLocation ActiveCell
        {
            get { return activeCell; }
            set
            {
                if (activeCell == value)
                    return;
                activeCell = value;
                trailerIndex = -1;
                EnsureVisible(value);
                Invalidate();
                if (ActiveCellChanged != null)
                    ActiveCellChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The selected cells, in grid coordinates.
        /// </summary>
        [Browsable(false)]
        public CellSelection Selection
        {
            get { return selection; }
        }

        /// <summary>
        /// Index in the active cell's trailers (<see cref="MediaBlockInfo.Trailers"/>) of the spot
        /// chosen by the last mouse press on it, framed in the cell; -1 for none. It is reset
        /// when the active cell changes.
        /// </summary>
        [DefaultValue(-1)]
        public int TrailerIndex
        {
            get { return trailerIndex; }
            set
            {
                trailerIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Styles of the trailers by <see cref="TrailerInfo.StyleIndex"/>; a trailer whose index has
        /// no style is drawn in the grid's font on the cell's colour.
        /// </summary>
        [Browsable(false)]
        public IDictionary<int, PlanningGridTrailerStyle> TrailerStyles
        {
            get { return trailerStyles; }
        }

        /// <summary>
        /// A read-only grid performs no drag and drop and no click action but showing the context menu.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Context menu of the grid, shown by <see cref="BaseGridClickActions.ShowContextMenu"/>.
        /// </summary>
        [Browsable(false)]
        public new ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
        }

        /// <summary>
        /// Fill of a full block, over the part of the cell that <see cref="MediaBlockInfo.Scale"/> gives.
        /// </summary>
        public Color FullCellColor
        {
            get { return fullCellColor; }
            set { fullCellColor = value; Invalidate(); }
        }

        /// <summary>
        /// Outline of a full block.
        /// </summary>
        public Color FullCellOutlineColor
        {
            get { return fullCellOutlineColor; }
            set { fullCellOutlineColor = value; Invalidate(); }
        }

        /// <summary>
        /// Ground of every cell that has a block.
        /// </summary>
        public Color EmptyCellColor
        {
            get { return emptyCellColor; }
            set { emptyCellColor = value; Invalidate(); }
        }

        /// <summary>
        /// Fill of a partly filled block, over the part of the cell that <see cref="MediaBlockInfo.Scale"/> gives.
        /// </summary>
        public Color PartialCellColor
        {
            get { return partialCellColor; }
            set { partialCellColor = value; Invalidate(); }
        }

        /// <summary>
        /// Fill of a disabled block, over the whole cell.
        /// </summary>
        public Color DisabledCellColor
        {
            get { return disabledCellColor; }
            set { disabledCellColor = value; Invalidate(); }
        }

        /// <summary>
        /// Frame of a block in conflict (<see cref="MediaBlockInfo.Conflicted"/>).
        /// </summary>
        public Color ConflictColor
        {
            get { return conflictColor; }
            set { conflictColor = value; Invalidate(); }
        }

        /// <summary>
        /// Commas between the trailers of a cell.
        /// </summary>
        public Color CommaColor
        {
            get { return commaColor; }
            set { commaColor = value; Invalidate(); }
        }

        /// <summary>
        /// Laid over the cells and the header of Saturdays and Sundays.
        /// </summary>
        public Color WeekendCellColor
        {
            get { return weekendCellColor; }
            set { weekendCellColor = value; Invalidate(); }
        }

        /// <summary>
        /// Ground of the cells of a closed day, in place of <see cref="EmptyCellColor"/>.
        /// </summary>
        public Color ClosedDayCellColor
        {
            get { return closedDayCellColor; }
            set { closedDayCellColor = value; Invalidate(); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sets the colour of the trailers of a version.
        /// </summary>
        /// <param name="version">Version.</param>
        /// <param name="color">Colour.</param>
        public void SetVersionColor(int version, Color color)
        {
            versionColors[version] = color;
            Invalidate();
        }

        /// <summary>
        /// Returns the colour the grid draws the trailers of a version in: the one set for it,
        /// or the grid's fore colour when none or an empty colour was set.
        /// </summary>
        /// <param name="version">Version.</param>
        /// <returns>Colour.</returns>
        public Color GetRealVersionColor(int version)
        {
            Color color;
            if (versionColors.TryGetValue(version, out color) && !color.IsEmpty)
                return color;
            return ForeColor;
        }

        /// <summary>
        /// Replaces the mouse action bindings.
        /// </summary>
        /// <param name="bindings">Bindings.</param>
        public void SetMouseActionBindings(MouseActionBinding[] bindings)
        {
            mouseActionBindings = (MouseActionBinding[])bindings.Clone();
        }

        /// <summary>
        /// Replaces the click action bindings.
        /// </summary>
        /// <param name="bindings">Bindings.</param>
        public void SetClickActionBindings(ClickActionBinding[] bindings)
        {
            clickActionBindings = (ClickActionBinding[])bindings.Clone();
        }

        /// <summary>
        /// The cell under a point in client coordinates, in grid coordinates; <see cref="CellLocation.Empty"/>
        /// outside the cells. A drop target finds the cell that dragged spots are dropped on with it.
        /// </summary>
        /// <param name="point">Point in client coordinates.</param>
        /// <returns>Cell in grid coordinates.</returns>
        public CellLocation GetCellAt(Point point)
        {
            return HitTest(point);
        }

        /// <summary>
        /// Maps a cell in grid coordinates to its real row and column.
        /// </summary>
        /// <param name="location">Cell in grid coordinates.</param>
        /// <returns>Cell in real coordinates.</returns>
        public CellLocation GetRealLocation(CellLocation location)
        {
            return new CellLocation(rowMapping[location.Row], columnMapping[location.Column]);
        }
        #endregion

        #region Media plan
        private void MediaPlan_Changed(object sender, EventArgs e)
        {
            ReadMediaPlan();
        }

        /// <summary>
        /// Reads the shown rows and columns and their headers again and drops the read blocks.
        /// When the shown rows or columns change, the selection is dropped and an active cell
        /// out of the grid is cleared.
        /// </summary>
        private void ReadMediaPlan()
        {
            List<int> rows = new List<int>();
            List<int> cols = new List<int>();
            if (mediaPlan != null)
            {
                for (int row = 0; row < mediaPlan.RowsCount; row++)
                    if (mediaPlan.IsRowShown(row))
                        rows.Add(row);
                for (int column = 0; column < mediaPlan.ColumnsCount; column++)
                    if (mediaPlan.IsColumnShown(column))
                        cols.Add(column);
            }

            bool mappingChanged = !SameList(rows, rowMapping) || !SameList(cols, columnMapping);
            rowMapping = rows;
            columnMapping = cols;
            rowMappingView = rowMapping.AsReadOnly();
            columnMappingView = columnMapping.AsReadOnly();

            rowHeaders = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++)
                rowHeaders[i] = mediaPlan.GetRowHeader(rows[i]);
            columnDates = new DateTime[cols.Count];
            closedColumns = new bool[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                columnDates[i] = mediaPlan.GetColumnDate(cols[i]);
                closedColumns[i] = mediaPlan.IsColumnClosed(cols[i]);
            }
            columns = new RleArray<MediaBlockInfo>[cols.Count];

            if (mappingChanged)
            {
                selection.Clear();
                if (activeCell.Row >= rows.Count || activeCell.Column >= cols.Count)
                    ActiveCell = CellLocation.Empty;
            }
            UpdateScrollBars();
            Invalidate();
        }

        private static bool SameList(List<int> a, List<int> b)
        {
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Block of a cell in grid coordinates; the cell's column is read on first use.
        /// </summary>
        private MediaBlockInfo GetBlockInfo(int row, int column)
        {
            RleArray<MediaBlockInfo> blocks = columns[column];
            if (blocks == null)
            {
                blocks = new RleArray<MediaBlockInfo>(0, rowMapping.Count - 1);
                for (int i = 0; i < rowMapping.Count; i++)
                {
                    MediaBlockInfo info = mediaPlan.GetBlockInfo(rowMapping[i], columnMapping[column]);
                    if (info != null)
                        blocks[i] = info;
                }
                columns[column] = blocks;
            }
            return blocks[row];
        }
        #endregion

        #region Geometry
        private int RowHeight
        {
            get { return Font.Height + 6; }
        }

        private int ColumnHeaderHeight
        {
            get { return Font.Height * 2 + 6; }
        }

        private int FirstRow
        {
            get { return verticalScrollBar.Value; }
        }

        private int FirstColumn
        {
            get { return horizontalScrollBar.Value; }
        }

        /// <summary>
        /// Area of the cells, without the headers and the scroll bars.
        /// </summary>
        private Rectangle CellsArea
        {
            get
            {
                return new Rectangle(RowHeaderWidth, ColumnHeaderHeight,
                    Math.Max(0, ClientSize.Width - verticalScrollBar.Width - RowHeaderWidth),
                    Math.Max(0, ClientSize.Height - horizontalScrollBar.Height - ColumnHeaderHeight));
            }
        }

        private int VisibleRowsCount
        {
            get { return Math.Max(1, CellsArea.Height / RowHeight); }
        }

        private int VisibleColumnsCount
        {
            get { return Math.Max(1, CellsArea.Width / ColumnWidth); }
        }

        private Rectangle GetCellBounds(int row, int column)
        {
            return new Rectangle(RowHeaderWidth + (column - FirstColumn) * ColumnWidth,
                ColumnHeaderHeight + (row - FirstRow) * RowHeight, ColumnWidth, RowHeight);
        }

        /// <summary>
        /// Cell under a point, or <see cref="CellLocation.Empty"/> outside the cells.
        /// </summary>
        private CellLocation HitTest(Point point)
        {
            Rectangle area = CellsArea;
            if (!area.Contains(point))
                return CellLocation.Empty;
            int row = FirstRow + (point.Y - area.Top) / RowHeight;
            int column = FirstColumn + (point.X - area.Left) / ColumnWidth;
            if (row >= rowMapping.Count || column >= columnMapping.Count)
                return CellLocation.Empty;
            return new CellLocation(row, column);
        }

        /// <summary>
        /// Cell nearest to a point, for dragging a selection beyond the cells.
        /// </summary>
        private CellLocation HitTestNearest(Point point)
        {
            Rectangle area = CellsArea;
            int row = FirstRow + (int)Math.Floor((point.Y - area.Top) / (double)RowHeight);
            int column = FirstColumn + (int)Math.Floor((point.X - area.Left) / (double)ColumnWidth);
            row = Math.Max(0, Math.Min(rowMapping.Count - 1, row));
            column = Math.Max(0, Math.Min(columnMapping.Count - 1, column));
            return new CellLocation(row, column);
        }

        private void EnsureVisible(CellLocation cell)
        {
            if (cell.Row < 0 || cell.Column < 0)
                return;
            if (cell.Row < FirstRow)
                SetScrollValue(verticalScrollBar, cell.Row);
            else if (cell.Row >= FirstRow + VisibleRowsCount)
                SetScrollValue(verticalScrollBar, cell.Row - VisibleRowsCount + 1);
            if (cell.Column < FirstColumn)
                SetScrollValue(horizontalScrollBar, cell.Column);
            else if (cell.Column >= FirstColumn + VisibleColumnsCount)
                SetScrollValue(horizontalScrollBar, cell.Column - VisibleColumnsCount + 1);
        }

        private static void SetScrollValue(ScrollBar bar, int value)
        {
            bar.Value = Math.Max(bar.Minimum, Math.Min(value, Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1)));
        }

        private void LayoutScrollBars()
        {
            int vWidth = SystemInformation.VerticalScrollBarWidth;
            int hHeight = SystemInformation.HorizontalScrollBarHeight;
            verticalScrollBar.SetBounds(ClientSize.Width - vWidth, 0, vWidth, Math.Max(0, ClientSize.Height - hHeight));
            horizontalScrollBar.SetBounds(0, ClientSize.Height - hHeight, Math.Max(0, ClientSize.Width - vWidth), hHeight);
        }

        /// <summary>
        /// A scroll bar's value is the first shown row or column.
        /// </summary>
        private void UpdateScrollBars()
        {
            UpdateScrollBar(verticalScrollBar, rowMapping.Count, VisibleRowsCount);
            UpdateScrollBar(horizontalScrollBar, columnMapping.Count, VisibleColumnsCount);
        }

        private static void UpdateScrollBar(ScrollBar bar, int count, int visible)
        {
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, count - 1);
            bar.LargeChange = Math.Max(1, visible);
            bar.SmallChange = 1;
            bar.Enabled = count > visible;
            SetScrollValue(bar, bar.Value);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            LayoutScrollBars();
            UpdateScrollBars();
            base.OnLayout(levent);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            foreach (Font font in fonts.Values)
                font.Dispose();
            fonts.Clear();
            UpdateScrollBars();
            base.OnFontChanged(e);
        }
        #endregion

        #region Painting
        private Font GetFont(PlanningGridTrailerStyle style)
        {
            FontStyle fontStyle = Font.Style;
            if (style != null)
            {
                fontStyle = ApplyStyle(fontStyle, FontStyle.Bold, style.Bold);
                fontStyle = ApplyStyle(fontStyle, FontStyle.Italic, style.Italic);
                fontStyle = ApplyStyle(fontStyle, FontStyle.Strikeout, style.Strikeout);
            }
            if (fontStyle == Font.Style)
                return Font;
            Font font;
            if (!fonts.TryGetValue(fontStyle, out font))
            {
                font = new Font(Font, fontStyle);
                fonts.Add(fontStyle, font);
            }
            return font;
        }

        private static FontStyle ApplyStyle(FontStyle fontStyle, FontStyle flag, bool? value)
        {
            if (value == null)
                return fontStyle;
            return value.Value ? fontStyle | flag : fontStyle & ~flag;
        }

        private PlanningGridTrailerStyle GetTrailerStyle(TrailerInfo trailer)
        {
            PlanningGridTrailerStyle style;
            trailerStyles.TryGetValue(trailer.StyleIndex, out style);
            return style;
        }

        /// <summary>
        /// Places the trailers of a block in its cell, left to right as their numbers separated by
        /// commas; trailers beyond the cell's right edge get no place.
        /// </summary>
        /// <returns>Bounds of each placed trailer, by its index in the block's trailers.</returns>
        private List<Rectangle> LayoutTrailers(MediaBlockInfo info, Rectangle cell)
        {
            List<Rectangle> result = new List<Rectangle>();
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine;
            int comma = TextRenderer.MeasureText(",", Font, Size.Empty, flags).Width;
            int x = cell.Left + CellPadding;
            IList<TrailerInfo> trailers = info.Trailers;
            for (int i = 0; i < trailers.Count; i++)
            {
                if (i > 0)
                    x += comma;
                int width = TextRenderer.MeasureText(trailers[i].Position.ToString(), GetFont(GetTrailerStyle(trailers[i])), Size.Empty, flags).Width + 2;
                if (x + width > cell.Right - CellPadding)
                    break;
                result.Add(new Rectangle(x, cell.Top + CellPadding, width, cell.Height - 2 * CellPadding - 1));
                x += width;
            }
            return result;
        }

        /// <summary>
        /// Index of the trailer under a point in a cell, or -1.
        /// </summary>
        private int HitTrailer(CellLocation cell, Point point)
        {
            if (cell == CellLocation.Empty)
                return -1;
            MediaBlockInfo info = GetBlockInfo(cell.Row, cell.Column);
            if (info == null)
                return -1;
            List<Rectangle> places = LayoutTrailers(info, GetCellBounds(cell.Row, cell.Column));
            for (int i = 0; i < places.Count; i++)
                if (places[i].Contains(point))
                    return i;
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(brushes[BackColor], ClientRectangle);
            if (mediaPlan == null)
                return;

            Rectangle area = CellsArea;
            int lastRow = Math.Min(rowMapping.Count - 1, FirstRow + area.Height / RowHeight);
            int lastColumn = Math.Min(columnMapping.Count - 1, FirstColumn + area.Width / ColumnWidth);
            int version = mediaPlan.CurrentVersion;

            using (Pen gridPen = new Pen(SystemColors.ControlDark))
            {
                g.SetClip(area);
                for (int column = FirstColumn; column <= lastColumn; column++)
                {
                    for (int row = FirstRow; row <= lastRow; row++)
                    {
                        Rectangle bounds = GetCellBounds(row, column);
                        if (!bounds.IntersectsWith(e.ClipRectangle))
                            continue;
                        PaintCell(g, row, column, bounds, version);
                        g.DrawRectangle(gridPen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
                    }
                }
                if (activeCell.Row >= FirstRow && activeCell.Column >= FirstColumn
                    && activeCell.Row < rowMapping.Count && activeCell.Column < columnMapping.Count)
                {
                    Rectangle bounds = GetCellBounds(activeCell.Row, activeCell.Column);
                    using (Pen activePen = new Pen(SystemColors.Highlight, 2))
                        g.DrawRectangle(activePen, bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3);
                }
                g.ResetClip();
                PaintHeaders(g, area, lastRow, lastColumn, gridPen);
            }
        }

        private void PaintCell(Graphics g, int row, int column, Rectangle bounds, int version)
        {
            Rectangle inner = new Rectangle(bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
            MediaBlockInfo info = GetBlockInfo(row, column);
            if (info == null)
            {
                g.FillRectangle(brushes[SystemColors.Control], inner);
            }
            else
            {
                g.FillRectangle(brushes[closedColumns[column] ? closedDayCellColor : emptyCellColor], inner);
                Rectangle filled = new Rectangle(inner.Left, inner.Top,
                    (int)Math.Round(inner.Width * Math.Max(0f, Math.Min(1f, info.Scale))), inner.Height);
                switch (info.FillType)
                {
                    case MediaBlockFillType.Partial:
                        g.FillRectangle(brushes[partialCellColor], filled);
                        break;
                    case MediaBlockFillType.Full:
                        g.FillRectangle(brushes[fullCellColor], filled);
                        using (Pen outline = new Pen(fullCellOutlineColor))
                            g.DrawRectangle(outline, filled.Left + 1, filled.Top + 1, Math.Max(0, filled.Width - 3), filled.Height - 3);
                        break;
                    case MediaBlockFillType.Disabled:
                        g.FillRectangle(brushes[disabledCellColor], inner);
                        break;
                }
            }
            if (IsWeekend(column))
                g.FillRectangle(brushes[weekendCellColor], inner);
            if (info == null)
                return;

            if (info.Conflicted)
            {
                using (Pen conflict = new Pen(conflictColor, 2))
                    g.DrawRectangle(conflict, inner.Left + 1, inner.Top + 1, inner.Width - 2, inner.Height - 2);
            }

            int trailersRight = PaintTrailers(g, info, inner, row, column, version);
            PaintOccupation(g, info, inner, trailersRight);

            if (selection.Contains(new CellLocation(row, column)))
                g.FillRectangle(brushes[Color.FromArgb(70, SystemColors.Highlight)], inner);
        }

        /// <returns>Right edge of the drawn trailers.</returns>
        private int PaintTrailers(Graphics g, MediaBlockInfo info, Rectangle cell, int row, int column, int version)
        {
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine
                | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            List<Rectangle> places = LayoutTrailers(info, cell);
            Color textColor = GetRealVersionColor(version);
            IList<TrailerInfo> trailers = info.Trailers;
            bool isActive = activeCell == new CellLocation(row, column);
            for (int i = 0; i < places.Count; i++)
            {
                TrailerInfo trailer = trailers[i];
                PlanningGridTrailerStyle style = GetTrailerStyle(trailer);
                Rectangle place = places[i];
                if (i > 0)
                {
                    Rectangle commaPlace = new Rectangle(places[i - 1].Right, place.Top, place.Left - places[i - 1].Right, place.Height);
                    TextRenderer.DrawText(g, ",", Font, commaPlace, commaColor, flags);
                }
                if (style != null)
                    g.FillRectangle(brushes[style.BackColor], place);
                TextRenderer.DrawText(g, trailer.Position.ToString(), GetFont(style), place, textColor, flags);
                if (trailer.Position == info.HighLightPlacementPosition)
                {
                    using (Pen highlight = new Pen(textColor))
                        g.DrawRectangle(highlight, place.Left, place.Top, place.Width - 1, place.Height - 1);
                }
                if (isActive && i == trailerIndex)
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(place, 1, 1));
            }
            return places.Count > 0 ? places[places.Count - 1].Right : cell.Left;
        }

        /// <summary>
        /// Writes the occupation at the right of the cell: <see cref="MediaBlockInfo.Occupation"/>
        /// as a number of spots for <see cref="BlockOccupationType.Numbers"/> (nothing when 0), and the
        /// occupied and free seconds as "occupied/free" for <see cref="BlockOccupationType.Seconds"/>.
        /// It is left out when it does not fit beside the trailers.
        /// </summary>
        private void PaintOccupation(Graphics g, MediaBlockInfo info, Rectangle cell, int trailersRight)
        {
            string text;
            if (info.OccupationType == BlockOccupationType.Seconds)
                text = info.Occupation + "/" + info.FreeSeconds;
            else if (info.Occupation != 0)
                text = info.Occupation.ToString();
            else
                return;
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
            int width = TextRenderer.MeasureText(text, Font, Size.Empty, flags).Width;
            if (cell.Right - CellPadding - width < trailersRight + 4)
                return;
            Rectangle place = new Rectangle(cell.Left + CellPadding, cell.Top, cell.Width - 2 * CellPadding, cell.Height);
            TextRenderer.DrawText(g, text, Font, place, SystemColors.GrayText, flags);
        }

        private bool IsWeekend(int column)
        {
            DayOfWeek day = columnDates[column].DayOfWeek;
            return day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;
        }

        private void PaintHeaders(Graphics g, Rectangle area, int lastRow, int lastColumn, Pen gridPen)
        {
            Brush headerBrush = brushes[SystemColors.Control];
            Brush activeHeaderBrush = brushes[SystemColors.ControlLight];
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.HorizontalCenter
                | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;

            g.SetClip(new Rectangle(area.Left, 0, area.Width, area.Top));
            for (int column = FirstColumn; column <= lastColumn; column++)
            {
                Rectangle bounds = new Rectangle(RowHeaderWidth + (column - FirstColumn) * ColumnWidth, 0, ColumnWidth, area.Top);
                g.FillRectangle(column == activeCell.Column ? activeHeaderBrush : headerBrush, bounds);
                if (IsWeekend(column))
                    g.FillRectangle(brushes[weekendCellColor], bounds);
                DateTime date = columnDates[column];
                TextRenderer.DrawText(g, date.ToString("dd.MM") + "\n" + date.ToString("ddd"), Font, bounds, ForeColor, flags);
                g.DrawRectangle(gridPen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
            }

            g.SetClip(new Rectangle(0, area.Top, area.Left, area.Height));
            for (int row = FirstRow; row <= lastRow; row++)
            {
                Rectangle bounds = new Rectangle(0, ColumnHeaderHeight + (row - FirstRow) * RowHeight, RowHeaderWidth, RowHeight);
                g.FillRectangle(row == activeCell.Row ? activeHeaderBrush : headerBrush, bounds);
                TextRenderer.DrawText(g, rowHeaders[row], Font, bounds, ForeColor, flags);
                g.DrawRectangle(gridPen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
            }
            g.ResetClip();

            Rectangle corner = new Rectangle(0, 0, RowHeaderWidth, area.Top);
            g.FillRectangle(headerBrush, corner);
            g.DrawRectangle(gridPen, corner.Left, corner.Top, corner.Width - 1, corner.Height - 1);
        }
        #endregion

        #region Keyboard
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Raises KeyDown; when no handler handled the key, the arrows, Page Up, Page Down, Home and
        /// End move the active cell, with Shift selecting the cells from the anchor to it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || rowMapping.Count == 0 || columnMapping.Count == 0)
                return;

            CellLocation from = activeCell == CellLocation.Empty ? new CellLocation(0, 0) : activeCell;
            int row = from.Row;
            int column = from.Column;
            switch (e.KeyCode)
            {
                case Keys.Up: row--; break;
                case Keys.Down: row++; break;
                case Keys.Left: column--; break;
                case Keys.Right: column++; break;
                case Keys.PageUp: row -= VisibleRowsCount; break;
                case Keys.PageDown: row += VisibleRowsCount; break;
                case Keys.Home: column = 0; break;
                case Keys.End: column = columnMapping.Count - 1; break;
                default: return;
            }
            e.Handled = true;
            CellLocation to = new CellLocation(Math.Max(0, Math.Min(rowMapping.Count - 1, row)),
                Math.Max(0, Math.Min(columnMapping.Count - 1, column)));

            if (e.Shift)
            {
                if (anchorCell == CellLocation.Empty || !selection.HasSelection)
                {
                    anchorCell = from;
                    selection.Clear();
                    selection.Add(anchorCell, to);
                }
                else
                {
                    selection.ExtendLast(anchorCell, to);
                }
                ActiveCell = to;
            }
            else
            {
                selection.Clear();
                anchorCell = to;
                ActiveCell = to;
            }
        }
        #endregion

        #region Mouse
        private MouseAction FindMouseAction(MouseButtons button)
        {
            MouseButtonInfo pressed = new MouseButtonInfo(button, ModifierKeys);
            foreach (MouseActionBinding binding in mouseActionBindings)
                if (binding.Button == pressed)
                    return binding.Action;
            return null;
        }

        private bool RaiseMouseAction(MouseAction action)
        {
            MouseActionEventArgs args = new MouseActionEventArgs(action);
            if (PerformingMouseAction != null)
                PerformingMouseAction(this, args);
            return args.Handled;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);

            selecting = false;
            dragPending = false;
            movedAway = false;
            pressedPoint = e.Location;
            pressedCell = HitTest(e.Location);
            if (pressedCell == CellLocation.Empty)
                return;

            MouseAction action = FindMouseAction(e.Button);
            if (action == null)
                return;
            if (action == BaseGridMouseActions.BeginDragDrop)
            {
                // The drag begins, and the action is raised, once the mouse moves far enough.
                dragPending = !readOnly;
                return;
            }
            if (RaiseMouseAction(action))
                return;

            if (action == BaseGridMouseActions.NewSelection)
            {
                selection.Clear();
            }
            else if (action == BaseGridMouseActions.AddSelection)
            {
                if (!selection.HasSelection && activeCell != CellLocation.Empty)
                    selection.Add(activeCell, activeCell);
                selection.Add(pressedCell, pressedCell);
            }
            else
            {
                return;
            }
            selecting = true;
            anchorCell = pressedCell;
            int trailer = HitTrailer(pressedCell, e.Location);
            ActiveCell = pressedCell;
            TrailerIndex = trailer;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (selecting && e.Button != MouseButtons.None)
            {
                CellLocation cell = HitTestNearest(e.Location);
                if (cell != pressedCell)
                    movedAway = true;
                if (movedAway)
                {
                    selection.ExtendLast(anchorCell, cell);
                    EnsureVisible(cell);
                }
            }
            else if (dragPending && e.Button != MouseButtons.None)
            {
                Size drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - pressedPoint.X) > drag.Width / 2 || Math.Abs(e.Y - pressedPoint.Y) > drag.Height / 2)
                {
                    dragPending = false;
                    movedAway = true;
                    BeginDragDrop();
                }
            }
        }

        /// <summary>
        /// Drags the selected cells, or the pressed cell made active when it is not selected; the
        /// dragged data is this grid, whose <see cref="Selection"/> and <see cref="ActiveCell"/>
        /// tell the cells.
        /// </summary>
        private void BeginDragDrop()
        {
            if (RaiseMouseAction(BaseGridMouseActions.BeginDragDrop))
                return;
            if (!selection.Contains(pressedCell) && activeCell != pressedCell)
            {
                selection.Clear();
                ActiveCell = pressedCell;
            }
            DoDragDrop(new DataObject(typeof(PlanningGrid).FullName, this), DragDropEffects.Move | DragDropEffects.Copy);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            selecting = false;
            dragPending = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!movedAway)
                PerformClick(false, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (!movedAway)
                PerformClick(true, e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetScrollValue(verticalScrollBar, verticalScrollBar.Value - Math.Sign(e.Delta) * 3);
        }

        /// <summary>
        /// Raises <see cref="PerformingClickAction"/> for each click binding that the click on a
        /// cell matches, and performs the unhandled <see cref="BaseGridClickActions.ShowContextMenu"/>.
        /// </summary>
        private void PerformClick(bool isDoubleClick, MouseEventArgs e)
        {
            CellLocation cell = HitTest(e.Location);
            if (cell == CellLocation.Empty)
                return;
            MouseClickInfo click = new MouseClickInfo(isDoubleClick, e.Button, ModifierKeys);
            foreach (ClickActionBinding binding in clickActionBindings)
            {
                if (!binding.Click.Equals(click))
                    continue;
                if (readOnly && binding.Action != BaseGridClickActions.ShowContextMenu)
                    continue;
                ClickActionEventArgs args = new ClickActionEventArgs(binding.Action, cell);
                if (PerformingClickAction != null)
                    PerformingClickAction(this, args);
                if (!args.Handled && binding.Action == BaseGridClickActions.ShowContextMenu)
                    ShowMenu(cell, e.Location);
            }
        }

        /// <summary>
        /// Makes a clicked cell outside the selection active, then raises <see cref="ShowingSpotContextMenu"/>
        /// for a click on a spot (setting <see cref="TrailerIndex"/>) or <see cref="ShowingContextMenu"/>
        /// otherwise, and shows <see cref="ContextMenu"/> when it has items.
        /// </summary>
        private void ShowMenu(CellLocation cell, Point point)
        {
            if (!selection.Contains(cell) && activeCell != cell)
            {
                selection.Clear();
                anchorCell = cell;
                ActiveCell = cell;
            }
            int trailer = HitTrailer(cell, point);
            if (cell == activeCell)
                TrailerIndex = trailer;
            if (trailer >= 0)
            {
                if (ShowingSpotContextMenu != null)
                    ShowingSpotContextMenu(this, EventArgs.Empty);
            }
            else
            {
                if (ShowingContextMenu != null)
                    ShowingContextMenu(this, EventArgs.Empty);
            }
            if (contextMenu.Items.Count > 0)
                contextMenu.Show(this, point);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MediaPlan = null;
                foreach (Font font in fonts.Values)
                    font.Dispose();
                fonts.Clear();
                contextMenu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
