/*
 * Turns the blocks that a MediaGrid loads for a period into a table of real columns (days) and
 * rows (start offsets within the day paired with block types), and serves it to the planning grid
 * as an IPlanningGridSource. Each plan's placements live in each GridBlock's Phonograms set as
 * items with parameters such as version, released and is_bonus. The editing methods change only
 * this plan's items in that set, and every change goes through OnChanged. OnChanged raises Changed
 * at once or, inside Begin/EndBatchModifications, once at the end. SaveChanges writes the touched
 * blocks, RejectChanges restores them, and Dispose releases the day lists that SetPeriod loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using Wintellect.PowerCollections;

namespace MediaPlanner
{
    /// <summary>
    /// A media plan's view of its schedule's grid for a period: a column a day, a row a time of
    /// blocks (the blocks of every day that start at the same time and are of the same type). It
    /// edits the placements of the plan in the shared blocks of the <see cref="MediaGrid"/>, shows
    /// them to the planning grid, and saves or rejects them.
    /// </summary>
    public class MediaGridView : IPlanningGridSource, IDisposable
    {
        /// <summary>
        /// Which block types are shown, and whether rows and columns without the plan's spots are
        /// hidden.
        /// </summary>
        public class GridFilters
        {
            /// <summary>
            /// Every setter notifies the owner, so the grid redraws after a filter change.
            /// </summary>
            private readonly MediaGridView owner;
            private readonly Dictionary<GridBlockType, bool> types = new Dictionary<GridBlockType, bool>();
            private bool hideEmptyRows;
            private bool hideEmptyColumns;

            internal GridFilters(MediaGridView owner)
            {
                this.owner = owner;
            }

            public bool this[GridBlockType type]
            {
                get
                {
                    bool shown;
                    // A type that was never set counts as shown, so all block types are visible
                    // until one is switched off.
                    return !types.TryGetValue(type, out shown) || shown;
                }
                set
                {
                    types[type] = value;
                    owner.OnChanged();
                }
            }

            public bool HideEmptyRows
            {
                get { return hideEmptyRows; }
                set
                {
                    hideEmptyRows = value;
                    owner.OnChanged();
                }
            }

            public bool HideEmptyColumns
            {
                get { return hideEmptyColumns; }
                set
                {
                    hideEmptyColumns = value;
                    owner.OnChanged();
                }
            }
        }

        /// <summary>
        /// A row: the start of its blocks within the day and their type.
        /// </summary>
        private struct RowKey : IComparable<RowKey>
        {
            public readonly TimeSpan Offset;
            public readonly GridBlockType Type;

            public RowKey(TimeSpan offset, GridBlockType type)
            {
                Offset = offset;
                Type = type;
            }

            public int CompareTo(RowKey other)
            {
                // Rows sort by start offset and, at the same offset, by block type; the sorted
                // dictionary in SetPeriod uses this order to number the rows.
                int result = Offset.CompareTo(other.Offset);
                return result != 0 ? result : Type.CompareTo(other.Type);
            }
        }

        private readonly MediaGrid mediaGrid;
        private readonly MediaPlan mediaPlan;
        private readonly IMediaPlanEditor mediaPlanEditor;
        private readonly GridFilters filters;
        /// <summary>
        /// Closed days of the plan's schedule, read once in the constructor; the cell edits refuse
        /// blocks on these days.
        /// </summary>
        private readonly List<ClosedDay> closedDays;

        private DateTime begin;
        private DateTime end;
        /// <summary>
        /// One day list per column in date order; cells holds, at the same index, that day's blocks
        /// keyed by row.
        /// </summary>
        private readonly List<GridBlockList> days = new List<GridBlockList>();
        private readonly List<Dictionary<RowKey, GridBlock>> cells = new List<Dictionary<RowKey, GridBlock>>();
        /// <summary>
        /// The union of the row keys of all days in sorted order; a row index is a position in this
        /// list.
        /// </summary>
        private readonly List<RowKey> rows = new List<RowKey>();

        /// <summary>
        /// The version range shown in cells; both stay 0 until SetVersionRange is called.
        /// </summary>
        private int fromVersion;
        private int toVersion;
        private int currentVersion;
        private bool readOnly;
        private MediaGridStatusFilterMode statusFilterMode = MediaGridStatusFilterMode.None;
        private BlockOccupationType blockOccupationType = BlockOccupationType.Numbers;

        /// <summary>
        /// Nesting depth of batch modifications; while it is above zero, OnChanged only records
        /// that something changed.
        /// </summary>
        private int batchLevel;
        private bool changedInBatch;
        private bool disposed;

        /// <summary>
        /// Stored placements of the plan that matched no block and were deleted by
        /// <see cref="ArrangeInvalidBlocks"/>; <see cref="SaveChanges"/> deletes their rows.
        /// </summary>
        private readonly List<ReferenceSet<Phonogram>.ReferenceItem> deletedInvalid = new List<ReferenceSet<Phonogram>.ReferenceItem>();

        public event EventHandler Changed;

        public MediaGridView(MediaGrid mediaGrid, MediaPlan mediaPlan, IMediaPlanEditor mediaPlanEditor, DateTime begin, DateTime end)
        {
            this.mediaGrid = mediaGrid;
            this.mediaPlan = mediaPlan;
            this.mediaPlanEditor = mediaPlanEditor;
            filters = new GridFilters(this);
            // SetPeriod runs last because it needs mediaGrid and the filters; the Changed it
            // raises has no subscribers yet.
            closedDays = mediaGrid.Component.DataAccessor.GetClosedDays(mediaPlan.Schedule.Id);
            SetPeriod(begin, end);
        }

        #region Properties

        public MediaGrid MediaGrid
        {
            get { return mediaGrid; }
        }

        public MediaPlan MediaPlan
        {
            get { return mediaPlan; }
        }

        public IMediaPlanEditor MediaPlanEditor
        {
            get { return mediaPlanEditor; }
        }

        public DateTime Begin
        {
            get { return begin; }
        }

        public DateTime End
        {
            get { return end; }
        }

        public GridFilters Filters
        {
            get { return filters; }
        }

        public int FromVersion
        {
            get { return fromVersion; }
        }

        public int ToVersion
        {
            get { return toVersion; }
        }

        /// <summary>
        /// The version that new placements get and that edits change.
        /// </summary>
        public int CurrentVersion
        {
            get { return currentVersion; }
            set
            {
                currentVersion = value;
                OnChanged();
            }
        }

        /// <summary>
        /// A read-only view refuses the user's edits of placements.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public MediaGridStatusFilterMode StatusFilterMode
        {
            get { return statusFilterMode; }
            set
            {
                statusFilterMode = value;
                OnChanged();
            }
        }

        /// <summary>
        /// What a cell shows of its block's occupation: the number of spots or the seconds.
        /// </summary>
        public BlockOccupationType BlockOccupationType
        {
            get { return blockOccupationType; }
            set
            {
                blockOccupationType = value;
                OnChanged();
            }
        }

        public int RowsCount
        {
            get { return rows.Count; }
        }

        public int ColumnsCount
        {
            get { return days.Count; }
        }

        #endregion

        #region Period and versions

        /// <summary>
        /// Shows the days from begin to end; the days' block lists are held until the period
        /// changes or the view is disposed.
        /// </summary>
        public void SetPeriod(DateTime begin, DateTime end)
        {
            // Only dates are kept, and an end before the begin collapses to a one-day period.
            begin = begin.Date;
            end = end.Date;
            if (end < begin)
                end = begin;

            // The old day lists are disposed before the new period is loaded.
            ReleaseDays();
            this.begin = begin;
            this.end = end;

            mediaGrid.LoadBlocks(begin, end);
            SortedDictionary<RowKey, bool> keys = new SortedDictionary<RowKey, bool>();
            foreach (DateTime date in Utils.EachDay(begin, end))
            {
                GridBlockList list = mediaGrid[date];
                days.Add(list);
                Dictionary<RowKey, GridBlock> column = new Dictionary<RowKey, GridBlock>();
                foreach (GridBlock block in list)
                {
                    RowKey key = new RowKey(block.DayOffset, block.Type);
                    // The first block of a day with a given offset and type takes the cell; a
                    // later duplicate cannot be reached through GetBlock, though AllBlocks still
                    // visits it.
                    if (column.ContainsKey(key))
                        continue;
                    column[key] = block;
                    keys[key] = true;
                }
                cells.Add(column);
            }
            // Rows are the union over all days: with blocks at 08:00 on Monday and at 08:00 and
            // 09:30 on Tuesday there are two rows, and Monday's 09:30 cell has no block.
            rows.Clear();
            rows.AddRange(keys.Keys);
            OnChanged();
        }

        /// <summary>
        /// Shows the placements of the versions from..to.
        /// </summary>
        public void SetVersionRange(int from, int to)
        {
            fromVersion = from;
            toVersion = to;
            OnChanged();
        }

        private bool InVersionRange(ReferenceSet<Phonogram>.ReferenceItem item)
        {
            int version = GetVersion(item);
            return version >= fromVersion && version <= toVersion;
        }

        private static int GetVersion(ReferenceSet<Phonogram>.ReferenceItem item)
        {
            object version = item["version"];
            // An item without a version parameter counts as the manager version.
            return version == null ? MediaPlanBlockVersion.VERSION_MANAGER : Convert.ToInt32(version);
        }

        private bool IsOwn(ReferenceSet<Phonogram>.ReferenceItem item)
        {
            // Placements read again after the accessor dropped its cached plans refer to another
            // object of the same plan, so a stored plan is matched by its id.
            if (item.Value == null || item.Value.MediaPlan == null)
                return false;
            // A new plan has no stored id yet, so it is matched only by reference.
            return item.Value.MediaPlan == mediaPlan || (!mediaPlan.IsNew() && item.Value.MediaPlan.Id == mediaPlan.Id);
        }

        /// <summary>
        /// Copies the plan's manager version over the given version in the period.
        /// </summary>
        public void MakeVersion(int version)
        {
            // The batch defers the Changed raised by DeleteVersion, so the whole copy raises
            // Changed once at the end.
            BeginBatchModifications();
            // Existing placements of the target version are cleared first, so repeating the copy
            // does not double them.
            DeleteVersion(version);
            foreach (GridBlock block in AllBlocks())
            {
                // Sources are collected before copying so the loop does not walk the copies it
                // adds to the same set.
                List<ReferenceSet<Phonogram>.ReferenceItem> source = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                    if (IsOwn(item) && GetVersion(item) == MediaPlanBlockVersion.VERSION_MANAGER)
                        source.Add(item);
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in source)
                {
                    ReferenceSet<Phonogram>.ReferenceItem copy =
                        new ReferenceSet<Phonogram>.ReferenceItem(item.Value, block.Phonograms.GetNewNumber());
                    block.Phonograms.Add(copy);
                    foreach (string parameter in item.Parameters)
                        copy[parameter] = item[parameter];
                    // Every parameter of the source is copied and then the version is overwritten,
                    // so release, bonus and placement settings carry over.
                    copy["version"] = version;
                }
            }
            changedInBatch = true;
            EndBatchModifications();
        }

        /// <summary>
        /// Removes the plan's placements of the given version in the period.
        /// </summary>
        public void DeleteVersion(int version)
        {
            foreach (GridBlock block in AllBlocks())
            {
                List<ReferenceSet<Phonogram>.ReferenceItem> remove = new List<ReferenceSet<Phonogram>.ReferenceItem>();
                // Matching items are gathered first and removed afterwards, so the set is not
                // changed while it is enumerated.
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                    if (IsOwn(item) && GetVersion(item) == version)
                        remove.Add(item);
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in remove)
                    block.Phonograms.Remove(item);
            }
            OnChanged();
        }

        #endregion

        #region Blocks

        /// <summary>
        /// Visits every block of every loaded day, including blocks no cell points to.
        /// </summary>
        private IEnumerable<GridBlock> AllBlocks()
        {
            foreach (GridBlockList list in days)
                foreach (GridBlock block in list)
                    yield return block;
        }

        /// <summary>
        /// The block of a real column (day) and row, or null.
        /// </summary>
        public GridBlock GetBlock(int column, int row)
        {
            // Column and row are real indexes, not visible ones; an index out of range, or a row
            // key that this day lacks, gives null.
            if (column < 0 || column >= cells.Count || row < 0 || row >= rows.Count)
                return null;
            GridBlock block;
            cells[column].TryGetValue(rows[row], out block);
            return block;
        }

        public bool IsDayClosed(GridBlock block)
        {
            return IsDayClosed(block.Date);
        }

        private bool IsDayClosed(DateTime date)
        {
            // A linear scan that compares dates only.
            foreach (ClosedDay closedDay in closedDays)
                if (closedDay.Day.Date == date.Date)
                    return true;
            return false;
        }

        /// <summary>
        /// The phonograms placed in the block, of the shown versions or of all of them.
        /// </summary>
        public List<Phonogram> GetPhonograms(GridBlock block, bool shownVersionsOnly)
        {
            List<Phonogram> result = new List<Phonogram>();
            // A null block gives an empty list, not null.
            if (block == null)
                return result;
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                if (item.Value != null && (!shownVersionsOnly || InVersionRange(item)))
                    result.Add(item.Value);
            return result;
        }

        /// <summary>
        /// The plan's placements in the block of the shown versions, or those of every plan.
        /// </summary>
        internal IEnumerable<PhonogramRelease> GetPhonogramReleases(GridBlock block, bool allMediaPlans)
        {
            // An iterator, so the items are read only as the caller enumerates them.
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
            {
                if (item.Value == null || !InVersionRange(item))
                    continue;
                if (!allMediaPlans && !IsOwn(item))
                    continue;
                object released = item["released"];
                object bonus = item["is_bonus"];
                object placement = item["placementMethod"];
                // A missing or DBNull released becomes null (status unknown), a missing is_bonus
                // becomes false, and a missing placementMethod becomes ClockBound.
                yield return new PhonogramRelease(item.Value,
                    released == null || released == DBNull.Value ? null : (bool?)Convert.ToBoolean(released),
                    bonus != null && bonus != DBNull.Value && Convert.ToBoolean(bonus),
                    placement == null ? TrailerPlacementMethod.ClockBound : (TrailerPlacementMethod)Convert.ToInt32(placement));
            }
        }

        /// <summary>
        /// Duration of a phonogram's placement in milliseconds.
        /// </summary>
        public int GetPhonogramsDuration(Phonogram phonogram)
        {
            // Phonogram durations are in seconds; a 30-second spot gives 30000.
            return phonogram.Duration * 1000;
        }

        /// <summary>
        /// Number of stored placements of a plan in a version.
        /// </summary>
        public static int GetPhonogramsCount(MediaPlan mediaPlan, MediaPlannerControl component, int version)
        {
            // A new plan has no stored rows, so 0 is returned without a query.
            if (mediaPlan.IsNew())
                return 0;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters["mediaplans_id"] = mediaPlan.Id;
            parameters["version"] = version;
            return Convert.ToInt32(component.DataAccessor.SelectScalar(
                "SELECT COUNT(*) FROM mp_positions WHERE mediaplans_id = @mediaplans_id AND version = @version", parameters));
        }

        /// <summary>
        /// The plan's placements in the block that the grid shows as its trailers, in their order.
        /// </summary>
        public List<ReferenceSet<Phonogram>.ReferenceItem> GetTrailerItems(GridBlock block)
        {
            List<ReferenceSet<Phonogram>.ReferenceItem> result = new List<ReferenceSet<Phonogram>.ReferenceItem>();
            if (block == null)
                return result;
            // Items keep the block's own order; the indexes passed to RemoveTrailer and
            // SetTrailersParameter refer to this list.
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                if (IsOwn(item) && InVersionRange(item))
                    result.Add(item);
            return result;
        }

        private bool HasOwnSpots(GridBlock block)
        {
            return block != null && GetTrailerItems(block).Count > 0;
        }

        /// <summary>
        /// Seconds that the spots of the current version of every plan take in the block.
        /// </summary>
        private int GetOccupiedSeconds(GridBlock block, out int count)
        {
            // count receives the number of those items; the shown version range plays no part
            // here.
            int seconds = 0;
            count = 0;
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
            {
                if (item.Value == null || GetVersion(item) != currentVersion)
                    continue;
                seconds += item.Value.Duration;
                count++;
            }
            return seconds;
        }

        #endregion

        #region Editing

        public bool AddTrailer(int row, int column, Phonogram phonogram, TrailerPlacementMethod placementMethod, bool bonus)
        {
            GridBlock block = GetBlock(column, row);
            // Refused on a read-only view, outside the grid, without a phonogram, or on a closed
            // day.
            if (readOnly || block == null || phonogram == null || IsDayClosed(block))
                return false;

            ReferenceSet<Phonogram>.ReferenceItem item =
                new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Phonograms.GetNewNumber());
            // The index counts every plan's items. By default the placement goes last, and
            // FirstInBlock puts it at 0. Second and third are capped by the count, so
            // SecondInBlock lands at 0 in an empty block and at 1 in a block of three.
            int index = block.Phonograms.Count;
            if (placementMethod == TrailerPlacementMethod.FirstInBlock)
                index = 0;
            else if (placementMethod == TrailerPlacementMethod.SecondInBlock)
                index = Math.Min(1, index);
            else if (placementMethod == TrailerPlacementMethod.ThirdInBlock)
                index = Math.Min(2, index);
            block.Phonograms.Insert(index, item);
            // Parameters are set once the item is in the set; a new placement has no release
            // status and is marked first only when placed first in block.
            item["version"] = currentVersion;
            item["placementMethod"] = placementMethod;
            item["is_bonus"] = bonus;
            item["released"] = null;
            item["release_date"] = null;
            item["first"] = placementMethod == TrailerPlacementMethod.FirstInBlock;
            OnChanged();
            return true;
        }

        /// <summary>
        /// Writes a block whose placements were changed from outside back to the view.
        /// </summary>
        public void AddBlock(int row, int column, GridBlock block)
        {
            OnChanged();
        }

        /// <summary>
        /// Removes the plan's placements of the current version from a cell.
        /// </summary>
        public bool RemoveTrailers(int row, int column)
        {
            GridBlock block = GetBlock(column, row);
            if (readOnly || block == null || IsDayClosed(block))
                return false;
            List<ReferenceSet<Phonogram>.ReferenceItem> remove = new List<ReferenceSet<Phonogram>.ReferenceItem>();
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                if (IsOwn(item) && GetVersion(item) == currentVersion)
                    remove.Add(item);
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in remove)
                block.Phonograms.Remove(item);
            OnChanged();
            // True only when something was removed; Changed is raised either way.
            return remove.Count > 0;
        }

        /// <summary>
        /// Removes one placement of the plan from a cell: the one at the index of the cell's
        /// trailers.
        /// </summary>
        public bool RemoveTrailer(int row, int column, int trailerIndex)
        {
            GridBlock block = GetBlock(column, row);
            if (readOnly || block == null || IsDayClosed(block))
                return false;
            // The index points into the plan's items of all shown versions, not only the current
            // one.
            List<ReferenceSet<Phonogram>.ReferenceItem> items = GetTrailerItems(block);
            if (trailerIndex < 0 || trailerIndex >= items.Count)
                return false;
            block.Phonograms.Remove(items[trailerIndex]);
            OnChanged();
            return true;
        }

        /// <summary>
        /// Moves the plan's placements of the current version from one cell to another.
        /// </summary>
        public bool MoveTrailers(int fromRow, int fromColumn, int toRow, int toColumn)
        {
            GridBlock from = GetBlock(fromColumn, fromRow);
            GridBlock to = GetBlock(toColumn, toRow);
            // Moving a cell onto itself is refused, and so is touching a closed day at either end.
            if (readOnly || from == null || to == null || ReferenceEquals(from, to) || IsDayClosed(from) || IsDayClosed(to))
                return false;
            List<ReferenceSet<Phonogram>.ReferenceItem> move = new List<ReferenceSet<Phonogram>.ReferenceItem>();
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in from.Phonograms)
                if (IsOwn(item) && GetVersion(item) == currentVersion)
                    move.Add(item);
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in move)
            {
                from.Phonograms.Remove(item);
                // Each moved item becomes a new item numbered for the target set, keeps the same
                // parameters, and is appended at the end of the target block.
                ReferenceSet<Phonogram>.ReferenceItem copy =
                    new ReferenceSet<Phonogram>.ReferenceItem(item.Value, to.Phonograms.GetNewNumber());
                to.Phonograms.Add(copy);
                foreach (string parameter in item.Parameters)
                    copy[parameter] = item[parameter];
            }
            OnChanged();
            return move.Count > 0;
        }

        /// <summary>
        /// Replaces the placements of a phonogram of the plan in a cell's version with placements of
        /// the replacing phonograms.
        /// </summary>
        public void ChangeTrailers(int row, int column, Phonogram findPhonogram, IEnumerable<Phonogram> replacePhonograms, int version)
        {
            GridBlock block = GetBlock(column, row);
            if (readOnly || block == null || IsDayClosed(block))
                return;
            for (int i = 0; i < block.Phonograms.Count; i++)
            {
                ReferenceSet<Phonogram>.ReferenceItem item = block.Phonograms[i];
                // Items are matched by plan number, in the given version only.
                if (!IsOwn(item) || GetVersion(item) != version || item.Value.PlanNumber != findPhonogram.PlanNumber)
                    continue;
                block.Phonograms.RemoveAt(i);
                foreach (Phonogram phonogram in replacePhonograms)
                {
                    ReferenceSet<Phonogram>.ReferenceItem newItem =
                        new ReferenceSet<Phonogram>.ReferenceItem(phonogram, block.Phonograms.GetNewNumber());
                    // Each replacement is inserted at i and i then advances, so the replacements
                    // keep their order and take the parameters of the item they replace.
                    block.Phonograms.Insert(i, newItem);
                    foreach (string parameter in item.Parameters)
                        newItem[parameter] = item[parameter];
                    i++;
                }
                // Steps back one so the loop's increment lands just after the replacements. With
                // [A, X, B] and X replaced by P and Q the set becomes [A, P, Q, B] and scanning
                // resumes at B; with no replacements it resumes at the item that slid into X's
                // place.
                i--;
            }
            OnChanged();
        }

        /// <summary>
        /// Sets a parameter (released, is_bonus, placementMethod …) of the plan's placements in a
        /// cell: of the one at the index of the cell's trailers, or of all of them for -1.
        /// </summary>
        public bool SetTrailersParameter(int row, int column, int trailerIndex, string parameter, object value)
        {
            GridBlock block = GetBlock(column, row);
            if (readOnly || block == null || IsDayClosed(block))
                return false;
            List<ReferenceSet<Phonogram>.ReferenceItem> items = GetTrailerItems(block);
            // An index past the plan's items fails, and any negative index selects all of them.
            if (trailerIndex >= items.Count)
                return false;
            if (trailerIndex >= 0)
                items = new List<ReferenceSet<Phonogram>.ReferenceItem> { items[trailerIndex] };
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in items)
            {
                item[parameter] = value;
                // Setting released to true stamps release_date with the current time; false or
                // null clears it.
                if (parameter == "released")
                    item["release_date"] = value is bool && (bool)value ? (object)DateTime.Now : null;
            }
            OnChanged();
            // False when the cell holds none of the plan's items.
            return items.Count > 0;
        }

        public void BeginBatchModifications()
        {
            batchLevel++;
        }

        public void EndBatchModifications()
        {
            // Extra End calls do not push the level below zero.
            if (batchLevel > 0)
                batchLevel--;
            // Only the outermost End raises Changed, and only if something changed inside the
            // batch.
            if (batchLevel == 0 && changedInBatch)
            {
                changedInBatch = false;
                OnChanged();
            }
        }

        public void RefreshAll()
        {
            OnChanged();
        }

        private void OnChanged()
        {
            if (batchLevel > 0)
            {
                changedInBatch = true;
                return;
            }
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        #endregion

        #region Saving

        /// <summary>
        /// Writes the plan's placements of the period to the database.
        /// </summary>
        public void SaveChanges()
        {
            // Only items with a positive Id exist in the database and need a delete.
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in deletedInvalid)
                if (item.Id > 0)
                    mediaGrid.Component.DataAccessor.ExecuteDeleteQuery("mp_positions", "id = " + item.Id);
            deletedInvalid.Clear();

            foreach (GridBlock block in AllBlocks())
            {
                bool touched = false;
                // A block is saved when it holds, or has removed, an item of this plan; blocks
                // touched only by other plans are left alone.
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                    touched |= IsOwn(item);
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms.RemovedItems)
                    touched |= IsOwn(item);
                if (touched)
                    mediaGrid.SaveBlock(mediaPlan.Id, block);
            }
        }

        /// <summary>
        /// Returns the blocks of the period to their stored placements.
        /// </summary>
        public void RejectChanges()
        {
            // Queued deletions of unmatched placements are dropped along with the block edits.
            deletedInvalid.Clear();
            foreach (GridBlock block in AllBlocks())
                mediaGrid.RestoreBlock(block);
            OnChanged();
        }

        /// <summary>
        /// Places the plan's stored placements that match no block of their day as the arrange
        /// type says: nowhere, deleted, into the nearest block of their type, or into the next one.
        /// Each is reported in the list.
        /// </summary>
        public void ArrangeInvalidBlocks(PhonogramArrangeType type, ref List<string> messages)
        {
            for (int column = 0; column < days.Count; column++)
            {
                GridBlockList list = days[column];
                // A copy is enumerated because matched pairs are removed from the day's list
                // inside the loop.
                foreach (Pair<DateTime, ReferenceSet<Phonogram>.ReferenceItem> pair in
                    new List<Pair<DateTime, ReferenceSet<Phonogram>.ReferenceItem>>(list.InvalidPhonograms))
                {
                    ReferenceSet<Phonogram>.ReferenceItem item = pair.Second;
                    // Unmatched placements of other plans are skipped.
                    if (!IsOwn(item))
                        continue;
                    GridBlock target = null;
                    if (type == PhonogramArrangeType.MoveNearest || type == PhonogramArrangeType.MoveForward)
                        target = FindBlock(list, pair.First, item, type == PhonogramArrangeType.MoveNearest);

                    // Delete queues the item so that SaveChanges removes its row, and a move
                    // appends it to the found block. When no block is found, or the type asks for
                    // neither, the item stays unmatched.
                    if (type == PhonogramArrangeType.Delete)
                    {
                        list.InvalidPhonograms.Remove(pair);
                        deletedInvalid.Add(item);
                    }
                    else if (target != null)
                    {
                        list.InvalidPhonograms.Remove(pair);
                        target.Phonograms.Add(item);
                    }
                    // Each handled item adds one line: the plan name, its time, its text, the
                    // arrange type, and whether it was deleted, moved (with the block's time) or
                    // left.
                    messages.Add(string.Format("{0}: {1} {2} ({3}) - {4}", mediaPlan.Name, pair.First,
                        item.Value.Text, type,
                        type == PhonogramArrangeType.Delete ? "deleted" : target != null ? "moved to " + target.DateTime : "left"));
                }
            }
            OnChanged();
        }

        private static GridBlock FindBlock(GridBlockList list, DateTime date, ReferenceSet<Phonogram>.ReferenceItem item, bool nearest)
        {
            GridBlock result = null;
            TimeSpan best = TimeSpan.MaxValue;
            foreach (GridBlock block in list)
            {
                // Only advertisement blocks are candidates.
                if (block.Type != GridBlockType.Advertisement)
                    continue;
                TimeSpan distance = block.DateTime - date;
                // A forward search skips blocks that start before the placement, and the nearest
                // search compares absolute distances. For a placement at 10:05 with blocks at
                // 10:00 and 10:20, nearest picks 10:00 and forward picks 10:20.
                if (!nearest && distance < TimeSpan.Zero)
                    continue;
                if (distance < TimeSpan.Zero)
                    distance = distance.Negate();
                // Strictly less, so of two equally distant blocks the first in the list wins; null
                // when no block qualifies.
                if (distance < best)
                {
                    best = distance;
                    result = block;
                }
            }
            return result;
        }

        #endregion

        #region IPlanningGridSource

        public int GetVisibleRowsCount()
        {
            int count = 0;
            for (int row = 0; row < rows.Count; row++)
                if (IsRowShown(row))
                    count++;
            return count;
        }

        public bool IsRowShown(int row)
        {
            // Rows of a switched-off type are hidden; with HideEmptyRows a row also needs, on some
            // day, at least one of the plan's items in the shown versions.
            if (!filters[rows[row].Type])
                return false;
            if (!filters.HideEmptyRows)
                return true;
            for (int column = 0; column < cells.Count; column++)
                if (HasOwnSpots(GetBlock(column, row)))
                    return true;
            return false;
        }

        public bool IsColumnShown(int column)
        {
            // With HideEmptyColumns a day is shown only if one of its cells holds an item of this
            // plan in the shown versions.
            if (!filters.HideEmptyColumns)
                return true;
            for (int row = 0; row < rows.Count; row++)
                if (HasOwnSpots(GetBlock(column, row)))
                    return true;
            return false;
        }

        public string GetRowHeader(int row)
        {
            TimeSpan offset = rows[row].Offset;
            // Whole hours come from TotalHours, so offsets past midnight keep counting: 25 hours
            // 30 minutes shows as 25:30.
            return string.Format("{0:00}:{1:00}", (int)offset.TotalHours, offset.Minutes);
        }

        public DateTime GetColumnDate(int column)
        {
            // Columns are consecutive days from the period's begin.
            return begin.AddDays(column);
        }

        public bool IsColumnClosed(int column)
        {
            return IsDayClosed(GetColumnDate(column));
        }

        public MediaBlockInfo GetBlockInfo(int row, int column)
        {
            GridBlock block = GetBlock(column, row);
            if (block == null)
                return null;

            List<TrailerInfo> trailers = new List<TrailerInfo>();
            bool conflicted = false;
            List<Phonogram> placed = new List<Phonogram>();
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in GetTrailerItems(block))
            {
                // Bonus takes precedence over release status, and an item with neither keeps the
                // default style.
                int style = PlanningGridStyleSettings.Default;
                object released = item["released"];
                object bonus = item["is_bonus"];
                if (bonus != null && bonus != DBNull.Value && Convert.ToBoolean(bonus))
                    style = PlanningGridStyleSettings.Bonus;
                else if (released != null && released != DBNull.Value)
                    style = Convert.ToBoolean(released) ? PlanningGridStyleSettings.Released : PlanningGridStyleSettings.NotReleased;
                trailers.Add(new TrailerInfo(item.Value.PlanNumber, style));
                // The same phonogram placed twice in the cell's current version marks a conflict.
                if (GetVersion(item) == currentVersion)
                {
                    if (placed.Contains(item.Value))
                        conflicted = true;
                    placed.Add(item.Value);
                }
            }

            int count;
            int occupied = GetOccupiedSeconds(block, out count);
            // Block durations are in milliseconds and phonogram durations in seconds, so the
            // block's is converted. For a 60000 ms block with 45 seconds occupied, free is 15, the
            // fill is partial and the scale is 0.75.
            int duration = block.Duration / 1000;
            int free = duration - occupied;
            // Overfilling, where free is negative, is also a conflict.
            if (free < 0)
                conflicted = true;

            MediaBlockFillType fill;
            // With the status filter set to All every cell is disabled, and with Others a cell is
            // disabled when it holds a plan of another status. Otherwise zero occupation is empty,
            // no free time is full, and anything else is partial.
            if (statusFilterMode == MediaGridStatusFilterMode.All || (statusFilterMode == MediaGridStatusFilterMode.Others && HasOthersOfOtherStatus(block)))
                fill = MediaBlockFillType.Disabled;
            else if (occupied == 0)
                fill = MediaBlockFillType.Empty;
            else if (free <= 0)
                fill = MediaBlockFillType.Full;
            else
                fill = MediaBlockFillType.Partial;
            // The scale is capped at 1, and a block of zero duration counts as fully scaled.
            float scale = duration > 0 ? Math.Min(1f, occupied / (float)duration) : 1f;

            // The occupation number is either the spot count or the occupied seconds, as
            // BlockOccupationType chooses.
            return new MediaBlockInfo(fill, conflicted, -1,
                blockOccupationType == BlockOccupationType.Numbers ? count : occupied, free,
                block.RunTime / 1000, blockOccupationType, trailers, mediaPlan.Id, trailers.Count > 0, scale);
        }

        private bool HasOthersOfOtherStatus(GridBlock block)
        {
            // Only items of other plans whose status differs from this plan's count.
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                if (item.Value != null && !IsOwn(item) && item.Value.MediaPlan != null && item.Value.MediaPlan.Status != mediaPlan.Status)
                    return true;
            return false;
        }

        #endregion

        private void ReleaseDays()
        {
            // rows is left as it is; SetPeriod rebuilds it after calling this.
            foreach (GridBlockList list in days)
                list.Dispose();
            days.Clear();
            cells.Clear();
        }

        public void Dispose()
        {
            // A second Dispose does nothing.
            if (disposed)
                return;
            disposed = true;
            ReleaseDays();
        }
    }
}
