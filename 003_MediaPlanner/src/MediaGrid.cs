/*
 * Loads a schedule's broadcast grid day by day and places the saved spot positions into it. For
 * each date, GetGrid picks the newest grid starting on or before it, GetGridDay picks the day
 * template, and LoadGridBlocks turns that template's rows into GridBlock objects. A LoadPhonograms
 * overload then reads mp_positions rows and drops each one into the block whose hour, type and
 * position count match. Finished GridBlockLists are kept per date in the blocks dictionary and
 * handed out with AddRef, while shorter-lived lookup caches are cleared by age or on save.
 * SaveBlock writes one media plan's items in a block back to mp_positions, computing the same
 * position the loader matches on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MediaPlanner.ObjectModel;
using Dspot_Plugin;
using Wintellect.PowerCollections;
using MediaPlanner.Properties;

namespace MediaPlanner
{
	/// <summary>
	/// Every query goes through component.DataAccessor, and the grid and position queries filter on
	/// the schedule's Id.
	/// </summary>
	public class MediaGrid
	{
		public MediaGrid(MediaPlannerControl component, Schedule schedule)
		{
			this.component = component;
			this.schedule = schedule;
		}

		public MediaPlannerControl Component
		{
			get { return component; }
		}

		/// <summary>
		/// Returns the grid block lists for every day in the range, loading the missing ones.
		/// </summary>
		/// <param name="first">First date to load</param>
		/// <param name="last">Last date to load</param>
		/// <param name="loaded">Receives the lists loaded here, whose blocks accept their changes
		/// once their phonograms are placed</param>
		private List<GridBlockList> GetAllGridBlockLists(DateTime first, DateTime last, List<GridBlockList> loaded)
		{
			List<GridBlockList> ret = new List<GridBlockList>();

			foreach (DateTime curDate in Utils.EachDay(first, last))
			{
				// A day already in blocks is reused whatever its RefCount, unlike the indexer, and
				// gets AddRef; only newly built lists go into loaded.
				if (!blocks.ContainsKey(curDate))
				{
					// Create a new GridBlockList and load its blocks.
					GridBlockList curListNew = new GridBlockList(LoadGridBlocks(curDate), curDate);

					ret.Add(curListNew);
					loaded.Add(curListNew);

					blocks[curDate] = curListNew;
				}
				else
				{
					ret.Add(blocks[curDate]);
					blocks[curDate].AddRef();
				}
			}

			return ret;
		}

		/// <summary>
		/// Loads a whole range with one position query instead of one query per day. The lookup
		/// caches are cleared by age before and after, and the grid day tables are emptied at the
		/// end.
		/// </summary>
		public void LoadBlocks(DateTime first, DateTime last)
		{
			ClearCache(false);

			// Fill the loaded lists with phonograms
			List<GridBlockList> loaded = new List<GridBlockList>();
			// LoadPhonograms receives every list in the range, reused ones included.
			LoadPhonograms(first, last, GetAllGridBlockLists(first, last, loaded));

			// Accept all loaded changes, so the placements just loaded are what RejectChanges
			// returns to.
			foreach (GridBlockList list in loaded)
				foreach (GridBlock curBlock in list)
					curBlock.AcceptChanges();

			ClearCache(false);
			gridBlocksCache.Clear();
		}

		/// <summary>
		/// Returns the day's list, loading it when absent or when its RefCount has fallen to zero,
		/// and otherwise calling AddRef. Callers dispose the list when done, as
		/// GetPositionParameters does.
		/// </summary>
		public GridBlockList this[DateTime date]
		{
			get
			{
				// Keys are midnight dates, so a time part would otherwise miss an existing entry.
				date = date.Date;
				GridBlockList list;

				if (!blocks.TryGetValue(date, out list) || list.RefCount == 0)
				{
					// The grid tables are emptied before and after the load, so the day is built
					// from fresh grid rows and leaves none cached.
					ClearCache(false);
					gridBlocksCache.Clear();

					// Create a new GridBlockList and load its blocks.
					list = new GridBlockList(LoadGridBlocks(date), date);
					LoadPhonograms(date, list);

					// Store it in the internal store.
					blocks[date] = list;

					// Accept all loaded changes, so we can work with this block later.
					foreach (GridBlock block in list)
						block.AcceptChanges();

					ClearCache(false);
					gridBlocksCache.Clear();
				}
				else
					list.AddRef();

				return list;
			}
		}

		/// <summary>
		/// Empties the media plan, external phonogram and phonogram caches when forced or when they
		/// have aged past cacheLife. gridBlocksCache, blocks and clocks are left alone.
		/// </summary>
		private void ClearCache(bool force)
		{
			long time = Environment.TickCount;

			// TickCount is in milliseconds and cacheLife is 10000, so the caches expire after ten
			// seconds. For example, a cache made at tick 5000 is cleared on the first call after
			// tick 15000.
			// The tick count wraps after about 25 days; the difference is taken in int, so it stays
			// the time passed across the wrap.
			if (force || unchecked((int)(time - cacheCreationTime)) > cacheLife)
			{
				mediaplansCache.Clear();
				externalPhonogramsCache.Clear();
				phonogramsCache.Clear();

				cacheCreationTime = time;
			}
		}

		/// <summary>
		/// Forces the lookup caches to clear now, whatever their age.
		/// </summary>
		public void ResetCache()
		{
			ClearCache(true);
		}

		/// <summary>
		/// Drops every cached day list, so the next indexer call reloads that day from the
		/// database.
		/// </summary>
		public void ClearBlocks()
		{
			blocks.Clear();
		}

		/// <summary>
		/// Reads the schedule's positions for the whole range in one query and walks its rows once.
		/// A separate block cursor is kept for each day.
		/// </summary>
		private void LoadPhonograms(DateTime dateStart, DateTime dateEnd, List<GridBlockList> lists)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("date_start", dateStart);
			// The end moves a day on because the query uses date < @date_end. With dateEnd on
			// March 3, rows from all of March 3 are still read.
			parameters.Add("date_end", dateEnd.AddDays(1));
			parameters.Add("schedule", schedule.Id);

			// The ordering matters: within one type, rows arrive in ascending date and then
			// position, which lets each day's cursor move only forward.
			string query = "\r\n\t\t\t\tSELECT mp_positions.*\r\n\t\t\t\tFROM mp_positions\r\n\t\t\t\tJOIN mp_mediaplans ON mp_positions.mediaplans_id = mp_mediaplans.id\r\n\t\t\t\tWHERE mp_mediaplans.schedules_id = @schedule AND date >= @date_start AND date < @date_end \r\n\t\t\t\tORDER BY type, date, position, block_number";

			DataTable table = component.DataAccessor.Select(query, parameters);

			// Days are counted inclusively: March 1 to March 3 gives 3.
			int nLists = (dateEnd.Date - dateStart.Date).Days + 1;
			// Per-day cursor state. curType is the type being placed, curIndex is the next list
			// entry to examine, curHour is the hour being counted, and curBlock is how many
			// same-type blocks of that hour have been passed.
			GridBlockType[] curType = new GridBlockType[nLists];
			for (int i = 0; i < nLists; i++)
			{
				// Starting at Undefined makes the first row of each day with any other type reset
				// that day's cursor.
				curType[i] = GridBlockType.Undefined;
			}
			int[] curBlock = new int[nLists];
			int[] curHour = new int[nLists];
			int[] curIndex = new int[nLists];

			// Maps a day to its index in lists; rows dated on days not among the lists are
			// skipped.
			Dictionary<DateTime, int> dateList = new Dictionary<DateTime, int>();

			for (int i = 0; i < lists.Count; i++)
			{
				dateList[lists[i].Date.Date] = i;
			}

			foreach (DataRow row in table.Rows)
			{
				DateTime date = Convert.ToDateTime(row["date"]);

				int idx;
				if (!dateList.TryGetValue(date.Date, out idx))
					continue;

				int pos = Convert.ToInt32(row["position"]);
				GridBlockType type = (GridBlockType)Convert.ToInt32(row["type"]);
				// A new type restarts the scan at the list's first block, since that type's rows
				// begin again at the earliest date.
				if (type != curType[idx])
				{
					curBlock[idx] = 0;
					curHour[idx] = 0;
					curIndex[idx] = 0;
					curType[idx] = type;
				}


				ReferenceSet<Phonogram>.ReferenceItem newItem = new ReferenceSet<Phonogram>.ReferenceItem();
				newItem.Id = (int)row["id"];
				newItem.Number = (short)row["block_number"];

				MediaPlan plan = component.DataAccessor.GetMediaPlan((int)row["mediaplans_id"]);
				short key = (short)row["plan_number"];
				// A plan number missing from the plan's map sends a warning naming the plan and
				// drops the row.
				if (!plan.NumberPhonogramsMap.ContainsKey(key))
				{
					component.SendMessage(PluginMessageType.Warning,
						String.Format(Resources.Str_IncorrentSpotNumberFormat,
						plan.Name));
					continue;
				}
				newItem.Value = plan.NumberPhonogramsMap[key];

				// A null map entry drops the row without any warning.
				if (newItem.Value == null)
					continue;

				newItem["version"] = (int)row["version"];
				newItem["placementMethod"] = (TrailerPlacementMethod)(int)row["placementMethod"];
				object val = row["released"];
				newItem["released"] = (val == DBNull.Value) ? null : (bool?)val;
				// A row with a release date also writes that date onto the phonogram object
				// itself, not only onto the item.
				if (!row.IsNull("release_date"))
					newItem.Value.ReleaseDate = (DateTime?)row["release_date"];
				val = row["release_date"];
				newItem["release_date"] = (val == DBNull.Value) ? null : val;
				newItem["is_bonus"] = (bool)row["is_bonus"];

				GridBlockList list = lists[idx];
				GridBlock block = null;

				// Scans forward for the block of this type, in the row's hour, whose count among
				// same-type blocks of that hour equals position. Example: hour 10 has type A
				// blocks at indices 3, 4 and 5; a 10:00 row with position 1 passes index 3 (count
				// 0), and index 4 matches with count 1. A same-type block in a later hour ends the
				// scan with no match.
				while (curIndex[idx] < list.Count)
				{					
					GridBlock candidate = list[curIndex[idx]];

					// Entering a new hour restarts the count, so position is counted per hour.
					if (curHour[idx] != candidate.DayOffset.Hours)
					{
						curBlock[idx] = 0;
						curHour[idx] = candidate.DayOffset.Hours;
					}

					if (candidate.Type == type)
					{
						if (candidate.DayOffset.Hours > date.TimeOfDay.Hours)
							break;
						else if (candidate.DayOffset.Hours == date.TimeOfDay.Hours)
						{
							// Breaking before curIndex++ keeps the matched block current, so the
							// next row with the same position (a later block_number) lands in it
							// too.
							if (curBlock[idx] == pos)
							{
								block = candidate;
								break;
							}
							curBlock[idx]++;
						}
					}
					curIndex[idx]++;
				}
				// Rows with no matching block, or whose item IsRemoved reports as removed from
				// that block, go to the list's InvalidPhonograms with their date.
				if (block != null && !block.Phonograms.IsRemoved(newItem))
				{
					block.Phonograms.Add(newItem);
				}
				else
				{
					list.InvalidPhonograms.Add(new Pair<DateTime, ReferenceSet<Phonogram>.ReferenceItem>(date, newItem));
				}
			}
		}

		/// <summary>
		/// Removes every saved item (Id above zero) whose id no longer appears among the rows of dt
		/// dated exactly at the block's DateTime. Items with Id zero or below and null entries are
		/// kept.
		/// </summary>
		private void UpdateBlock(DataTable dt, GridBlock block)
		{
			List<int> ids = new List<int>();
			DateTime dt2;

			// Let's get all phonogram ids.
			foreach (DataRow row in dt.Rows)
			{
				dt2 = Convert.ToDateTime(row["date"]);

				if (dt2 == block.DateTime)
					ids.Add((int)row["id"]);
			}

			// We obtain a list, since we can't remove items from a collection
			// being iterated through.
			List<ReferenceSet<Phonogram>.ReferenceItem> list = new List<ReferenceSet<Phonogram>.ReferenceItem>();

			foreach (ReferenceSet<Phonogram>.ReferenceItem curItem in block.Phonograms)
				if (curItem != null && !ids.Contains(curItem.Id) && curItem.Id > 0)
					list.Add(curItem);

			foreach (ReferenceSet<Phonogram>.ReferenceItem curItem in list)
				block.Phonograms.Remove(curItem);
		}

		/// <summary>
		/// Does the same placement as the range overload for a single list, with one cursor and no
		/// date lookup; every row of the day goes to this list.
		/// </summary>
		private void LoadPhonograms(DateTime date, GridBlockList list)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("date_start", date);
			// The indexer passes a midnight date, so this window covers exactly that day.
			parameters.Add("date_end", date.AddDays(1));
			parameters.Add("schedule", schedule.Id);

			string query = "SELECT \r\n\t\t\t\t\tmp_positions.*\r\n\t\t\t\tFROM \r\n\t\t\t\t\tmp_positions JOIN mp_mediaplans ON mp_positions.mediaplans_id = mp_mediaplans.id\r\n\t\t\t\tWHERE \r\n\t\t\t\t\tmp_mediaplans.schedules_id = @schedule AND date >= @date_start AND date < @date_end \r\n\t\t\t\tORDER BY \r\n\t\t\t\t\ttype, date, position, block_number";

			DataTable table = component.DataAccessor.Select(query, parameters);

			GridBlockType curType = GridBlockType.Undefined;
			int curBlock = 0;
			int curHour = 0;
			int curIndex = 0;

			foreach (DataRow row in table.Rows)
			{
				DateTime parsedDate = Convert.ToDateTime(row["date"]);

				int pos = Convert.ToInt32(row["position"]);
				GridBlockType type = (GridBlockType)Convert.ToInt32(row["type"]);
				if (type != curType)
				{
					curBlock = 0;
					curHour = 0;
					curIndex = 0;
					curType = type;
				}


				ReferenceSet<Phonogram>.ReferenceItem newItem = new ReferenceSet<Phonogram>.ReferenceItem();
				newItem.Id = (int)row["id"];
				newItem.Number = (short)row["block_number"];

				MediaPlan plan = component.DataAccessor.GetMediaPlan((int)row["mediaplans_id"]);
				newItem.Value = plan.NumberPhonogramsMap[(short)row["plan_number"]];

				if (newItem.Value == null)
					continue;

				newItem["version"] = (int)row["version"];
				newItem["placementMethod"] = (int)row["placementMethod"];
				object val = row["released"];
				newItem["released"] = (val == DBNull.Value) ? null : (bool?)val;
				if (!row.IsNull("release_date"))
					newItem.Value.ReleaseDate = (DateTime?)row["release_date"];
				val = row["release_date"];
				newItem["release_date"] = (val == DBNull.Value) ? null : val;
				newItem["is_bonus"] = (bool)row["is_bonus"];

				GridBlock block = null;
				// Here curIndex only moves forward, even across rows. A row can only land in a
				// block at or after the one where the previous same-type row was placed.
				for (; curIndex < list.Count; curIndex++)
				{
					GridBlock candidate = list[curIndex];

					if (curHour != candidate.DayOffset.Hours)
					{
						curBlock = 0;
						curHour = candidate.DayOffset.Hours;
					}

					if (candidate.Type == type)
					{
						if (candidate.DayOffset.Hours > parsedDate.TimeOfDay.Hours)
							break;
						else if (candidate.DayOffset.Hours == parsedDate.TimeOfDay.Hours)
						{
							if (curBlock == pos)
							{
								block = candidate;
								break;
							}
							curBlock++;
						}
					}
				}
				// Unmatched rows are kept in InvalidPhonograms with their full date.
				if (block != null)
				{
					block.Phonograms.Add(newItem);
				}
				else
				{
					list.InvalidPhonograms.Add(new Pair<DateTime,ReferenceSet<Phonogram>.ReferenceItem>(parsedDate, newItem));
				}
			}
		}

		/// <summary>
		/// Returns the media plan's earliest position date, or null when it has none. The aggregate
		/// returns one row whose DBNull value becomes null through the as cast.
		/// </summary>
		public DateTime? GetFirstDate(int mediaPlanID)
		{
			DateTime? result = null;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("mediaplans_id", mediaPlanID);

			DataTable table = component.DataAccessor.Select("select min(date) as minDate from mp_positions where mediaplans_id = @mediaplans_id", parameters);
			if (table.Rows.Count > 0)
			{
				result = table.Rows[0]["minDate"] as DateTime?;
			}

			return result;
		}

		/// <summary>
		/// Returns the latest position date, with the same null handling as GetFirstDate.
		/// </summary>
		public DateTime? GetLastDate(int mediaPlanID)
		{
			DateTime? result = null;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("mediaplans_id", mediaPlanID);

			DataTable table = component.DataAccessor.Select("select max(date) as maxDate from mp_positions where mediaplans_id = @mediaplans_id", parameters);
			if (table.Rows.Count > 0)
			{
				result = table.Rows[0]["maxDate"] as DateTime?;
			}

			return result;
		}

		/// <summary>
		/// Finds a plan's phonogram by plan number, caching both the plan and the result until the
		/// caches are cleared. A cache hit returns a Clone of the stored phonogram, while a miss
		/// returns the stored instance itself, or null when nothing matches.
		/// </summary>
		private Phonogram GetPhonogram(int mediaPlanID, short planNumber)
		{
			Phonogram result;

			Pair<int, short> key = new Pair<int, short>(mediaPlanID, planNumber);
			if (phonogramsCache.TryGetValue(key, out result))
			{
				return result.Clone();
			}

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("mediaplan_id", mediaPlanID);
			parameters.Add("plan_number", planNumber);

			component.DataAccessor.Select("SELECT * FROM mp_phonograms WHERE mediaplan_id = @mediaplan_id and plan_number = @plan_number ORDER BY plan_number_pos", parameters);

			MediaPlan mediaPlan;

			if (!this.mediaplansCache.TryGetValue(mediaPlanID, out mediaPlan))
			{
				mediaPlan = component.DataAccessor.GetMediaPlan(mediaPlanID);
				mediaplansCache[mediaPlanID] = mediaPlan;
			}

			// If several phonograms share the plan number, the last one in the plan's list wins.
			foreach (Phonogram phonogramCur in mediaPlan.Phonograms)
			{
				if (phonogramCur.PlanNumber == planNumber)
					result = phonogramCur;
			}

			if (result != null)
			{
				phonogramsCache[key] = result;
			}

			return result;
		}

		/// <summary>
		/// Builds a day's blocks from its grid day template; a missing grid or day gives an empty
		/// array. Rows are cached by day id, so days sharing a template query once until
		/// gridBlocksCache is cleared, yet each date still gets new GridBlock objects.
		/// </summary>
		private IList<GridBlock> LoadGridBlocks(DateTime date)
		{
			int gridId = GetGrid(date);

			if (gridId < 0)
				return new GridBlock[0];

			int dayId = GetGridDay(date, gridId);

			if (dayId < 0)
				return new GridBlock[0];

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("day_id", dayId);

			DataTable table;

			if (!gridBlocksCache.TryGetValue(dayId, out table))
			{
				// Rows are ordered by hour and then start time, which is the order the placement
				// scans in LoadPhonograms walk.
				table = component.DataAccessor.Select(@"SELECT grid_blocks.id,
						  play_blocks.dur,
						  play_blocks.b_time,
						  play_blocks.type,
						  play_blocks.name AS blockName,
						  grid_blocks.clock_id,	
						  grid_clock_pos.hour_num,
						  grid_clock_pos.id AS posId,
						  grid_clocks.id AS clockId,
						  grid_clocks.name AS clockName,
				          play_blocks.runtime_ms AS runtime_ms
					 FROM play_blocks
                     JOIN grid_blocks ON play_blocks.id = grid_blocks.play_block_id
                     JOIN grid_clocks ON grid_blocks.clock_id = grid_clocks.id
                     JOIN grid_clock_pos ON grid_clocks.id = grid_clock_pos.clock_id
				     JOIN grid_days ON grid_clock_pos.day_id = grid_days.id 
					 WHERE grid_days.id = @day_id
					 ORDER BY grid_clock_pos.hour_num, play_blocks.b_time", parameters);

				gridBlocksCache[dayId] = table;
			}

			List<GridBlock> ret = new List<GridBlock>();

			foreach (DataRow row in table.Rows)
			{
				GridBlock block = RowToGridBlock(row);
				block.Date = date;

				// A block whose DayOffset reaches a whole day falls past midnight; it is reported
				// with its clock name and left out.
				if (block.DayOffset.Days >= 1)
					component.CallbackTable.SendMessage(PluginMessageType.Warning,
						String.Format("Clock {0} crosses day boundary at {1}",
						block.Clock.Name, date.ToShortDateString()));
				else
					ret.Add(block);
			}

			return ret;
		}

		/// <summary> Create a new GridBlock and populate it with data from a row.
		/// Doesn't make any DB queries. </summary>
		/// <param name="row">A source DataRow.</param>
		/// <returns>A filled GridBlock.</returns>
		private GridBlock RowToGridBlock(DataRow row)
		{
			int id = (int)row["id"];
			GridBlock block = new GridBlock(id);
			block.Hour = (int)row["hour_num"];
			block.Duration = (int)row["dur"];
			block.Offset = (int)row["b_time"];
			block.Type = (GridBlockType)(int)row["type"];
			object runTimeTmp = row["runtime_ms"];
			// A null runtime_ms becomes 0.
			block.RunTime = (runTimeTmp == DBNull.Value) ? 0 : (int)runTimeTmp;

			int clockId = Convert.ToInt32(row["clockId"]);
			Clock clock;

			// All blocks with the same clock id share one Clock object from clocks, which nothing
			// here clears. Its Name is overwritten with each row's value.
			if (!clocks.TryGetValue(clockId, out clock))
			{
				clock = new Clock(clockId);
				clocks[clockId] = clock;
			}

			clock.Name = Convert.ToString(row["clockName"]);
			block.Clock = clock;
			block.Name = Convert.ToString(row["blockName"]);

			return block;
		}

		/// <summary>
		/// Picks the schedule's grid with the latest begin date on or before date, or -1 when there
		/// is none. With grids beginning January 1 and March 1, February 10 gets the January grid.
		/// </summary>
		private int GetGrid(DateTime date)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("bdate", date);
			parameters.Add("schedule_id", this.schedule.Id);

			object result = this.component.DataAccessor.SelectScalar(@"
				SELECT TOP 1 id FROM grids 
				WHERE schedule_id = @schedule_id AND bdate <= @bdate
				ORDER BY bdate DESC", parameters);

			if (result == null)
			{
				return -1;
			}

			return Convert.ToInt32(result);
		}

		/// <summary>
		/// Picks the grid day template for a date. A template tied to the month and day wins.
		/// Otherwise week_day is tried in order: the day's number (Monday 1 to Sunday 7), then 8
		/// for Monday to Friday or 9 for weekends, then 0 for any day. A Saturday tries 6, then 9,
		/// then 0; -1 means no match.
		/// </summary>
		private int GetGridDay(DateTime date, int gridID)
		{
			bool isWeekday = date.DayOfWeek != DayOfWeek.Sunday &&
				 date.DayOfWeek != DayOfWeek.Saturday;

			var parameters = new Dictionary<string, object>()
			{
				{"gridID", gridID},
				{"month", date.Month},
				{"day", date.Day},
				{"weekDay", this.DayNumber(date.DayOfWeek)},
				{"specDay", isWeekday ? 8: 9}
			};

			// AND binds tighter than OR, so a row either matches month and day exactly, or has no
			// month_day and a matching week_day.
			DataTable tableResult = this.component.DataAccessor.Select(@"
				SELECT id, week_day, month_day FROM grid_days
				WHERE grid_id = @gridID AND ((month_num = @month and month_day = @day) OR
					month_day IS NULL AND
					(week_day = @weekDay OR week_day = @specDay OR week_day = 0))", parameters);

			// First: search for particular day.
			foreach (DataRow row in tableResult.Rows)
			{
				// Any row with a month_day came from the exact month-and-day branch.
				if (row["month_day"] == DBNull.Value)
					continue;

				return Convert.ToInt32(row["id"]);
			}

			// Second, search for specific day of week.
			int[] weekDays = {DayNumber(date.DayOfWeek), isWeekday ? 8 : 9, 0};

			foreach (int cur in weekDays)
			{
				foreach (DataRow row in tableResult.Rows)
				{
					if (row["week_day"] == DBNull.Value)
						continue;

					if (Convert.ToInt32(row["week_day"]) == cur)
						return Convert.ToInt32(row["id"]);
				}
			}

			return -1;
		}

		/// <summary>
		/// Maps DayOfWeek, where Sunday is 0, to numbering in which Monday is 1 and Sunday is 7.
		/// </summary>
		private int DayNumber(DayOfWeek day)
		{
			if (day == DayOfWeek.Sunday)
				return 7;
			else
				return (int)day;
		}

		/// <summary>
		/// Writes only the given media plan's items in the block to mp_positions: removed items are
		/// deleted, and the rest are renumbered and then inserted or updated. The block then
		/// accepts its changes, so RestoreBlock returns to this saved state.
		/// </summary>
		public void SaveBlock(int mediaplanId, GridBlock block)
		{
			ClearCache(true);

			// block_number restarts at 1 in collection order. With items from plans 5, 7 and 5,
			// saving plan 5 numbers its two items 1 and 2 and leaves plan 7's item alone.
			int nextPos = 1;

			foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms.RemovedItems)
			{
				if (phRef.Value.MediaPlan.Id == mediaplanId)
					component.DataAccessor.ExecuteDeleteQuery("mp_positions", "id = " + phRef.Id);
			}
			foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
			{
				if (phRef.Value.MediaPlan.Id == mediaplanId)
				{
					phRef.Number = nextPos++;

					Dictionary<string, object> parameters = GetPositionParameters(block, phRef);
					parameters["plan_number"] = phRef.Value.PlanNumber;

					// A negative Id marks an item never stored; the id returned by the insert
					// replaces it.
					if (phRef.Id < 0)
					{
						phRef.Id = component.DataAccessor.ExecuteInsertQuery("mp_positions", parameters);
					}
					else
					{
						component.DataAccessor.ExecuteUpdateQuery("mp_positions", "id = " + phRef.Id, parameters);
					}
				}
			}

			block.Phonograms.ReindexIds();
			block.AcceptChanges();
		}

		/// <summary>
		/// Rolls the block back to its last accepted state after forcing a cache clear.
		/// </summary>
		public void RestoreBlock(GridBlock block)
		{
			ClearCache(true);
			block.RejectChanges();
		}

		/// <summary>
		/// Builds the column values for one mp_positions row. position counts the earlier same-type
		/// blocks in the same hour, which is the count LoadPhonograms matches when reading the row
		/// back.
		/// </summary>
		private Dictionary<string, object> GetPositionParameters(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters["block_number"] = phRef.Number;
			parameters["mediaplans_id"] = phRef.Value.MediaPlan.Id;
			parameters["users_id"] = phRef.Value.MediaPlan.User.Id;
			DateTime date = block.DateTime;
			// Minutes and seconds are dropped, so a block at 10:25 saves as 10:00.
			parameters["date"] = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
			parameters["type"] = (int)block.Type;

			parameters["plan_number"] = phRef.Value.PlanNumber;

			object released = phRef["released"];
			// A DBNull or null released value saves as DBNull; a bool saves as is.
			bool? brel = (released != DBNull.Value) ? (bool?)released : null;
			parameters["released"] = (brel.HasValue) ? (object)brel.Value : DBNull.Value;
			parameters["release_date"] = phRef["release_date"];
			parameters["is_bonus"] = phRef["is_bonus"];

			// first defaults to false when the item holds no value.
			parameters["first"] = phRef["first"] ?? false;
			parameters["version"] = phRef["version"];
			parameters["placementMethod"] = phRef["placementMethod"];


			GridBlockList list;
			// The indexer loads the day's list or calls AddRef on it; the finally block disposes
			// it.
			list = this[block.Date];

			try
			{
				// Walks back from the block before this one. Example: hour 9 holds types A, B, A,
				// A and this is the last A; the walk counts index 2, skips the B, counts index 0
				// and gives position 2. A block not found in the list gives position 0.
				int i = list.IndexOf(block) - 1;

				int pos = 0;

				while (i >= 0)
				{
					GridBlock curBlock = list[i];

					if (curBlock.DateTime.Hour != date.Hour)
						break;

					if (curBlock.Type != block.Type)
					{
						i--;
						continue;
					}
					pos++;
					i--;
				}

				parameters["position"] = pos;
			}
			finally
			{
				if (list != null)
					list.Dispose();
			}

			return parameters;
		}

		/// <summary>
		/// Calls Eliminate on every item of the plan in each block, for days from its begin to end
		/// date whose lists are loaded with a RefCount above zero. Days that are not loaded are
		/// left alone.
		/// </summary>
		public void EliminateMediaPlanPhonograms(MediaPlan mp)
		{
			GridBlockList list;
			LinkedList<ReferenceSet<Phonogram>.ReferenceItem> remove;

			foreach (DateTime curDate in Utils.EachDay(mp.BeginDate, mp.EndDate))
			{
				if (blocks.TryGetValue(curDate, out list) && list.RefCount > 0)
				{
					foreach (GridBlock block in list)
					{
						// Each block's items are collected first and eliminated afterwards, since
						// block.Phonograms is being enumerated.
						remove = new LinkedList<ReferenceSet<Phonogram>.ReferenceItem>();
						foreach (ReferenceSet<Phonogram>.ReferenceItem reference in block.Phonograms)
						{
							if (reference.Value.MediaPlan.Id == mp.Id)
							{
								remove.AddLast(reference);
							}
						}
						foreach (ReferenceSet<Phonogram>.ReferenceItem reference in remove)
						{
							block.Phonograms.Eliminate(reference);
						}
					}
				}
			}
		}

		private MediaPlannerControl component;
		private Schedule schedule;

		#region Caches

		/// <summary>
		/// Day lists keyed by midnight date. They are kept until ClearBlocks, and the indexer
		/// reloads any whose RefCount is zero.
		/// </summary>
		private Dictionary<DateTime, GridBlockList> blocks = new Dictionary<DateTime, GridBlockList>();
		private Dictionary<int, Clock> clocks = new Dictionary<int, Clock>();

		/// <summary>
		/// Lookup caches that ClearCache empties together.
		/// </summary>
		private Dictionary<int, MediaPlan> mediaplansCache = new Dictionary<int, MediaPlan>();
		private Dictionary<int, ExternalPhonogram> externalPhonogramsCache = new Dictionary<int, ExternalPhonogram>();
		private Dictionary<Pair<int, short>, Phonogram> phonogramsCache = new Dictionary<Pair<int, short>, Phonogram>();
		/// <summary>
		/// TickCount taken when the lookup caches were last cleared.
		/// </summary>
		private long cacheCreationTime;
		private const int cacheLife = 10000;
		/// <summary>
		/// Grid block rows per grid day id. ClearCache does not touch these; only LoadBlocks and
		/// the indexer empty them.
		/// </summary>
		private Dictionary<int, DataTable> gridBlocksCache = new Dictionary<int, DataTable>();

		#endregion 
	};
}
