/*
 * Prices a media plan's broadcast grid against its tariff scale, and loads the scale, its discount
 * values and the plan's chosen discounts from the database. Totals are built day by day. Ensure
 * walks the plan's dates, GetDayInfo sums the blocks of a day, and GetBlockInfo prices each
 * phonogram release in a block. The results are cached in days, alongside running sums. Setters
 * that change an input clear the whole cache through DiscardGrid, while DiscardDay drops one day
 * so the next Ensure recomputes only that date. The plan-wide discount is applied only when a cost
 * is read, never to cached values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using Wintellect.PowerCollections;

namespace MediaPlanner
{
	internal class Tariffication
	{
		private MediaPlannerControl component;
		MediaGridView mediaGridView;
		
		/// <summary>
		/// Discounts chosen for the plan; while this is null, GetDayInfo prices every day at zero.
		/// </summary>
		IEnumerable<UsedDiscount> discounts;

		int phonogramsCount;
		int bonusCount;
		/// <summary>
		/// When set, releases whose Released flag is explicitly false are skipped entirely, neither
		/// priced nor counted; releases with no flag still count.
		/// </summary>
		bool countReleasedOnly;

		/// <summary>
		/// Running sums over the days cached in days: cost leaves out bonus releases and fullCost
		/// includes them, both before the plan-wide discount.
		/// </summary>
		decimal cost, fullCost;
		/// <summary>
		/// Set once Ensure has filled the plan's dates; cleared by either discard method.
		/// </summary>
		bool actual;
		bool useDiscounts;

		/// <summary>
		/// Built lazily by SpecialUsedDiscounts and reset to null whenever Discounts changes.
		/// </summary>
		Dictionary<SpecialDiscounts, UsedDiscount> specialUsedDiscounts;

		/// <summary>
		/// Per-date cache whose totals the four running sums are kept equal to, which is what lets
		/// DiscardDay subtract a single day.
		/// </summary>
		Dictionary<DateTime, DayInfo> days = new Dictionary<DateTime, DayInfo>();

		public Tariffication(MediaPlannerControl component)
		{
			this.component = component;
		}

		public int PhonogramsCount
		{
			get
			{
				Ensure();
				return phonogramsCount;
			}
		}

		public int BonusCount
		{
			get
			{
				Ensure();
				return bonusCount;
			}
		}

		public bool UseDiscounts
		{
			get {return useDiscounts;}
			set 
			{
				if (useDiscounts == value) return;
				useDiscounts = value;
				// The cached day totals hold the special placement surcharges or lack them, so
				// they are computed again.
				DiscardGrid();
			}
		}

		public void DiscardGrid()
		{
			phonogramsCount = 0;
			bonusCount = 0;
			cost = 0;
			fullCost = 0;
			days.Clear();
			actual = false;
		}

		/// <summary>
		/// Subtracts the cached day from the running sums before removing it, so the next Ensure
		/// prices only that date and adds it back. Clearing actual even when the date was not
		/// cached still makes Ensure run again.
		/// </summary>
		public void DiscardDay(DateTime date)
		{
			DayInfo info;
			if (days.TryGetValue(date, out info))
			{
				phonogramsCount -= info.PhonogramsCount;
				bonusCount -= info.BonusCount;
				cost -= info.Cost;
				fullCost -= info.FullCost;

				days.Remove(date);
			}
			actual = false;
		}

		/// <summary>
		/// Clears cached totals first, then reloads the scale's discount values and base costs from
		/// the database.
		/// </summary>
		public void SetupTariffScale(TariffScale tariffScale)
		{
			DiscardGrid();
			LoadDiscountValues(tariffScale);
			LoadBaseCosts(tariffScale);
		}

		/// <summary>
		/// Takes the schedule's scale with the latest begin_date, or null if there is none, and
		/// fills its discount values and base costs before returning it.
		/// </summary>
		public TariffScale GetTariffScale(Schedule schedule)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters["scheduleID"] = schedule.Id;
			DataTable table = component.DataAccessor.Select(
				@"select top 1 * from mp_tariff_scales 
				where schedules_id = @scheduleID order by begin_date desc", parameters);
			if (table.Rows.Count == 0) return null;
			TariffScale result = RowToTariffScale(table.Rows[0], schedule);
			LoadDiscountValues(result);
			LoadBaseCosts(result);
			
			return result;
		}

		public MediaGridView MediaGridView
		{
			get {return mediaGridView;}
			set 
			{
				if (object.ReferenceEquals(mediaGridView, value)) 
					return;
				mediaGridView = value;
				DiscardGrid();
			}
		}

		public IEnumerable<UsedDiscount> Discounts
		{
			get 
			{
				return discounts; 
			}
			set 
			{
				if (object.ReferenceEquals(discounts, value))
					return;
				discounts = value;
				specialUsedDiscounts = null;
				DiscardGrid();
			}
		}

		public bool CountReleasedOnly
		{
			get {return countReleasedOnly;}
			set 
			{
				if (countReleasedOnly == value) return;
				countReleasedOnly = value;
				DiscardGrid();
			}
		}

		/// <summary>
		/// Sums GetBlockInfo over every block the grid holds for the date, disposing the block list
		/// once read. With no tariff scale or no discounts, the day prices at zero.
		/// </summary>
		DayInfo GetDayInfo(DateTime date)
		{
			if (mediaGridView.MediaPlan.TariffScale == null || discounts == null)
				return new DayInfo(0, 0, 0, 0);

			decimal cost = 0, fullCost = 0;
			int phonogramsCount = 0, bonusCount = 0;
			using (GridBlockList blocks = mediaGridView.MediaGrid[date])
			{
				foreach (GridBlock block in blocks)
				{
					DayInfo blockInfo = GetBlockInfo(block);
					cost += blockInfo.Cost;
					fullCost += blockInfo.FullCost;
					phonogramsCount += blockInfo.PhonogramsCount;
					bonusCount += blockInfo.BonusCount;
				}
			}
			
			return new DayInfo(cost, fullCost, bonusCount, phonogramsCount);
		}
		
		/// <summary>
		/// Adds up enabled discounts that have no type or apply after cost computation, caps the
		/// total at the scale's MaxDiscountPercent and takes that percentage off. Example: enabled
		/// 10 and 15 with a cap of 20 give 20, so 1000 becomes 800.
		/// </summary>
		decimal ApplyDiscounts(decimal sum)
		{
			if (mediaGridView == null) return sum;
			decimal used = 0;

			foreach (UsedDiscount discount in discounts)
			{
				if (discount.Discount.Type == null ||
					discount.Discount.Type.ApplyAfterCostComputation)
				{
					if (discount.Enabled)
						used += discount.Value;
				}
			}

			used = Math.Min(used, mediaGridView.MediaPlan.TariffScale.MaxDiscountPercent);
			sum *= (100 - used) / 100;
			return sum;
		}

		/// <summary>
		/// Prices every plan date missing from the cache and adds it to the running sums; dates
		/// already cached are kept. actual is set before the loop, so later calls do nothing until
		/// a discard.
		/// </summary>
		public void Ensure()
		{
			if (actual) return;
			actual = true;

			// Without a grid, all totals read as zero.
			if (mediaGridView == null)
			{
				cost = 0;
				fullCost = 0;
				bonusCount = 0;
				phonogramsCount = 0;
				return;
			}

			DateTime from = mediaGridView.MediaPlan.BeginDate;
			DateTime to = mediaGridView.MediaPlan.EndDate;
			
			foreach (DateTime date in Utils.EachDay(from, to))
				if (!days.ContainsKey(date))
				{
					DayInfo info = GetDayInfo(date);
					cost += info.Cost;
					fullCost += info.FullCost;
					bonusCount += info.BonusCount;
					phonogramsCount += info.PhonogramsCount;
					days[date] = info;
				}
		}

		/// <summary>
		/// Maps each typed discount's type id, cast to SpecialDiscounts, to its used discount; when
		/// two share a type, the later one in Discounts wins. Discounts without a type are left
		/// out.
		/// </summary>
		Dictionary<SpecialDiscounts, UsedDiscount> SpecialUsedDiscounts
		{
			get
			{
				if (specialUsedDiscounts == null)
				{
					specialUsedDiscounts = new Dictionary<SpecialDiscounts, UsedDiscount>();
					foreach (UsedDiscount usedDiscount in Discounts)
						if (usedDiscount.Discount.Type != null)
							specialUsedDiscounts[(SpecialDiscounts) usedDiscount.Discount.Type.Id] = usedDiscount;
				}
				return specialUsedDiscounts;
			}
		}

		#region Computing
		
		/// <summary>
		/// Prices each release in the block. It finds a base cost, turns it into a rate by scale
		/// type and adds any placement surcharge. The rate goes to fullCost, and also to cost
		/// unless the release is a bonus. A release with no matching base cost is still counted but
		/// adds nothing.
		/// </summary>
		DayInfo GetBlockInfo(GridBlock block)
		{
			if (mediaGridView.MediaPlan.TariffScale == null)
				return new DayInfo(0, 0, 0, 0);

			decimal cost = 0, fullCost = 0;
			int phonogramsCount = 0, bonusCount = 0;

			foreach (PhonogramRelease phonogramRelease in mediaGridView.GetPhonogramReleases(block, false))
			{
				Phonogram phonogram = phonogramRelease.Phonogram;
				
				if (countReleasedOnly && phonogramRelease.Released != null && !phonogramRelease.Released.Value)
				{
					continue;
				}

				if (phonogramRelease.Bonus)
					bonusCount++;

				BaseCost phonogramCost = null;
				
				// Takes the first base cost matching show type, hour and day; LoadBaseCosts sorts
				// the list by Day, so that order decides between several matches.
				foreach (BaseCost bc in mediaGridView.MediaPlan.TariffScale.BaseCosts)
					if (bc.ShowType == phonogram.Type && bc.Hour == block.Hour && bc.Day.IsThatDate(block.Date))
					{
						phonogramCost = bc;
						break;
					}

				if (phonogramCost != null)
				{
					decimal phonogramRateCost = 0;
					
					// PerSecond multiplies by the grid's duration, which GetStepTariffingRatio
					// treats as milliseconds; the block total is scaled back at the end.
					// ForStepping multiplies by a ratio picked by duration. Any other type leaves
					// the rate at zero.
					if (mediaGridView.MediaPlan.TariffScale.Type == TariffScaleType.ForPlacement)
					{
						phonogramRateCost = phonogramCost.Cost;
					}
					else if (mediaGridView.MediaPlan.TariffScale.Type == TariffScaleType.PerSecond)
					{
						phonogramRateCost = mediaGridView.GetPhonogramsDuration(phonogram) * phonogramCost.Cost;
					}
					else if (mediaGridView.MediaPlan.TariffScale.Type == TariffScaleType.ForStepping)
					{
						phonogramRateCost = phonogramCost.Cost * 
							GetStepTariffingRatio(mediaGridView.MediaPlan.TariffScale.Id,
								mediaGridView.GetPhonogramsDuration(phonogram));
					}

					// Apply special discounts
					if (UseDiscounts && SpecialUsedDiscounts != null)
					{
						// A release has one placement method, so at most one of these four
						// surcharges applies to it.
						if (phonogramRelease.PlacementMethod == TrailerPlacementMethod.FirstInBlock &&
							SpecialUsedDiscounts.ContainsKey(SpecialDiscounts.FirstPlace))
						{
							UsedDiscount sud = SpecialUsedDiscounts[SpecialDiscounts.FirstPlace];
							// Placement values are added as a surcharge, not subtracted: a 20 on a
							// 1000 placement gives 1200. They apply on top of the tariff before
							// the plan-wide discount in ApplyDiscounts; a disabled one adds nothing.
							decimal discount = sud.Enabled ? phonogramRateCost*sud.Value/100 : 0;
							phonogramRateCost += discount;
						}
						if (phonogramRelease.PlacementMethod == TrailerPlacementMethod.SecondInBlock &&
							SpecialUsedDiscounts.ContainsKey(SpecialDiscounts.SecondPlace))
						{
							UsedDiscount sud = SpecialUsedDiscounts[SpecialDiscounts.SecondPlace];
							decimal discount = sud.Enabled ? phonogramRateCost*sud.Value/100 : 0;
							phonogramRateCost += discount;
						}
						if (phonogramRelease.PlacementMethod == TrailerPlacementMethod.ThirdInBlock &&
							SpecialUsedDiscounts.ContainsKey(SpecialDiscounts.ThirdPlace))
						{
							UsedDiscount sud = SpecialUsedDiscounts[SpecialDiscounts.ThirdPlace];
							decimal discount = sud.Enabled ? phonogramRateCost*sud.Value/100 : 0;
							phonogramRateCost += discount;
						}
						if (phonogramRelease.PlacementMethod == TrailerPlacementMethod.LastInBlock &&
							SpecialUsedDiscounts.ContainsKey(SpecialDiscounts.LastPlace))
						{
							UsedDiscount sud = SpecialUsedDiscounts[SpecialDiscounts.LastPlace];
							decimal discount = sud.Enabled ? phonogramRateCost*sud.Value/100 : 0;
							phonogramRateCost += discount;
						}
					}

					// Bonus releases count toward fullCost only, which is what makes fullCost
					// minus cost the bonus cost.
					fullCost += phonogramRateCost;
					if (!phonogramRelease.Bonus)
						cost += phonogramRateCost;
				}
				
				phonogramsCount++;
			}

			// PerSecond sums are divided by 1000 and rounded to two decimals with decimal
			// Math.Round's default banker's rounding: 123456 becomes 12345.6, rounds to 12346,
			// giving 123.46. Rounding is per block, so day totals are sums of rounded blocks.
			decimal newCost = (mediaGridView.MediaPlan.TariffScale.Type == TariffScaleType.PerSecond)?
				Math.Round(cost/10.0M) / 100:
				cost;
			decimal newFullCost = (mediaGridView.MediaPlan.TariffScale.Type == TariffScaleType.PerSecond)?
				Math.Round(fullCost/10.0M) / 100:
				fullCost;
			
			return new DayInfo(newCost, newFullCost, bonusCount, phonogramsCount); 
		}

		/// <summary>
		/// Reads the scale's step list from the database on each call, sorts it by minimum duration
		/// and returns the ratio of the first step whose IsBorder accepts the duration in whole
		/// seconds. Integer division drops the remainder, so 15999 ms is tested as 15. With no
		/// matching step the ratio is 0, pricing the release at nothing.
		/// </summary>
		public decimal GetStepTariffingRatio(int tariffScaleId, int phDuration)
		{
			List<StepTariffingItem>	stepTariffingList = component.DataAccessor.GetStepTariffingList(tariffScaleId);
			stepTariffingList.Sort(new StepTariffingItemComparer(StepTariffingItemComparer.SortType.byMinDuration));

			foreach(StepTariffingItem item in stepTariffingList)
			{
				if(item.IsBorder(phDuration/1000))  //Phonograms duration saved in miliseconds 
					return item.Ratio;
			}
			return 0;
		}

		/// <summary>
		/// Prices the block afresh, bypassing the cache and the plan-wide discount.
		/// </summary>
		public decimal GetBlockCost(GridBlock block, bool includeBonuses)
		{
			DayInfo info = GetBlockInfo(block);
			return (includeBonuses)? info.FullCost: info.Cost;
		}
		
		/// <summary>
		/// Reads the cached totals after Ensure and passes them through ApplyDiscounts when
		/// UseDiscounts is on.
		/// </summary>
		public decimal GetCost(bool includeBonuses)
		{
			Ensure();
			decimal result = (includeBonuses)? fullCost: cost;
			
			return (useDiscounts)? ApplyDiscounts(result): result;
		}

		public int GetCount(bool includeBonuses)
		{
			Ensure();
			// bonusCount is already included in phonogramsCount, so it is taken off without the
			// bonuses, and GetBonusCount returns bonusCount.
			return (includeBonuses)? phonogramsCount: phonogramsCount - bonusCount;
		}

		/// <summary>
		/// Works out to bonusCount: phonogramsCount minus (phonogramsCount - bonusCount).
		/// </summary>
		public int GetBonusCount()
		{
			return GetCount(true) - GetCount(false);
		}

		/// <summary>
		/// With discounts on, ApplyDiscounts scales both sums by one factor, so this is the
		/// discounted difference: full 1200, paid 1000 and 20 percent give 960 - 800 = 160.
		/// </summary>
		public decimal GetBonusCost()
		{
			Ensure();
			return (useDiscounts)? ApplyDiscounts(fullCost) - ApplyDiscounts(cost): fullCost - cost;
		}
		
		/// <summary>
		/// Sorts the loaded base costs by Day before appending them, fixing the search order
		/// GetBlockInfo relies on.
		/// </summary>
		private void LoadBaseCosts(TariffScale ts)
		{
			List<BaseCost> list = component.DataAccessor.GetBaseCosts(ts);
			
			list.Sort(delegate(BaseCost bc1, BaseCost bc2)
			{
				return bc1.Day.CompareTo(bc2.Day);
			});

			ts.BaseCosts.AddRange(list);
		}

		/// <summary>
		/// exchange is stored as an integer in hundredths, so 2850 gives 28.50. Each unboxing cast
		/// needs the column to hold exactly that type, or an InvalidCastException is thrown.
		/// </summary>
		TariffScale RowToTariffScale(DataRow row, Schedule schedule)
		{
			int id = (int)row["id"];
			return new TariffScale(id)
			{
				Schedule = schedule,				
				BeginDate = (DateTime) row["begin_date"], 
				MaxDiscountPercent = (short) row["max_persent"], 
				ExchangeRate = (int) row["exchange"] / 100.0M,
				Type = TariffScaleType.FromValue((short)row["type"])
			};
		}

		/// <summary>
		/// Empties the scale's discount values and refills them in id order, which is the order
		/// GetUsedDiscounts later lists them in.
		/// </summary>
		void LoadDiscountValues(TariffScale ts)
		{
			ts.DiscountValues.Clear();

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters["tariffID"] = ts.Id;
			
			DataTable table = component.DataAccessor.Select(
				@"select * from mp_discount_values
				where tariff_scales_id = @tariffID order by mp_discount_values.id", parameters);
			foreach (DataRow row in table.Rows)
				ts.DiscountValues.Add(RowToDiscountValue(row, ts));
		}

		/// <summary>
		/// A null type_id leaves Type null; such a discount is applied by ApplyDiscounts and never
		/// becomes a placement surcharge.
		/// </summary>
		DiscountValue RowToDiscountValue(DataRow row, TariffScale ts)
		{
			int id = (int)row["id"];
			DiscountValue result = new DiscountValue(id);
			
			result.TariffScale = ts;
			result.DefaultValue = (short) row["default_value"];
			result.MinValue = (short) row["min_value"];
			result.MaxValue = (short) row["max_value"];
			result.Name = (string) row["name"];
			result.ApplyMethod = DiscountApplyMethod.FromValue((short) row["apply_method"]);
			object type_id = row["type_id"];
			result.Type = (type_id.Equals(DBNull.Value))? null: 
				component.DataAccessor.GetDiscountType((int) type_id);

			return result;
		}

		/// <summary>
		/// Builds the editable discount list for a plan. A saved plan first loads its stored rows,
		/// each enabled with the manager's value and linked by id to the scale's discount value;
		/// rows whose value is missing or marked NotApply are dropped. The result follows the
		/// scale's discount order: stored rows take their value's place, and other values, unless
		/// NotApply, are added new, enabled only when Auto.
		/// </summary>
		public UsedDiscountsList GetUsedDiscounts(MediaPlan mediaPlan)
		{
			TariffScale ts = mediaPlan.TariffScale;
			UsedDiscountsList result = new UsedDiscountsList();
			if (ts == null) return result;

			List<UsedDiscount> explicitDiscounts = new List<UsedDiscount>();
			
			// Loading discounts from database
			if (!mediaPlan.IsNew())
			{
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters["mediaplanID"] = mediaPlan.Id;
				DataTable table = component.DataAccessor.Select(
					"select * from mp_used_discounts where mediaplans_id = @mediaplanID", parameters);
				
				foreach (DataRow row in table.Rows)
				{
					UsedDiscount ud = new UsedDiscount((int) row["id"]);
					ud.Value = (short) row["manager_value"];
					ud.MediaPlan = mediaPlan;
					int discountID = (int) row["discount_values_id"];
					ud.Discount =
						Wintellect.PowerCollections.Algorithms.FindFirstWhere(ts.DiscountValues,
							delegate(DiscountValue dv)
							{
								return dv.Id == discountID;
							});
					ud.Enabled = true;
					if (ud.Discount == null || ud.Discount.ApplyMethod == DiscountApplyMethod.NotApply) continue;
					explicitDiscounts.Add(ud);
				}
			}
			
			// Using discounts from database and filling with other
			foreach (DiscountValue discount in ts.DiscountValues)
			{
				if (!explicitDiscounts.Exists(
					delegate(UsedDiscount ud){return object.Equals(ud.Discount, discount);}))
				{
					if (discount.ApplyMethod == DiscountApplyMethod.NotApply) continue;
					result.Add(new UsedDiscount(discount)
					{
						MediaPlan = mediaPlan,
						Enabled = (discount.ApplyMethod == DiscountApplyMethod.Auto)
					});
				}
				else 
					foreach (UsedDiscount usedDiscount in
						explicitDiscounts.FindAll(
							delegate(UsedDiscount ud){return object.Equals(ud.Discount, discount);}))
				result.Add(usedDiscount);
			}

			return result;
		}
		
		/// <summary>
		/// Binding list that forbids adding and removing rows through binding, leaving Enabled as
		/// the switch for each discount.
		/// </summary>
		public class UsedDiscountsList: BindingList<UsedDiscount>
		{
			public UsedDiscountsList()
			{
				AllowNew = false;
				AllowRemove = false;
			}

			/// <summary>
			/// Syncs each row by state: a new enabled row is inserted and takes the returned id, a
			/// saved disabled row is deleted, a saved enabled row is updated, and a new disabled
			/// row is left alone. After a delete, the next GetUsedDiscounts finds no stored row and
			/// recreates that value with its default enabled state.
			/// </summary>
			public void Update(MediaPlannerControl component)
			{
				foreach (UsedDiscount discount in this)
				{
					if (discount.IsNew() && discount.Enabled)
						discount.Id = component.DataAccessor.AddUsedDiscount(discount);

					else if (!discount.IsNew() && !discount.Enabled)
						component.DataAccessor.DeleteUsedDiscount(discount);

					else if (!discount.IsNew() && discount.Enabled)
						component.DataAccessor.UpdateUsedDiscount(discount);
				}
			}
		}

		#endregion

		/// <summary>
		/// Immutable totals for one day or one block; the constructor takes bonusCount before
		/// phonogramsCount.
		/// </summary>
		private class DayInfo
		{
			public readonly decimal Cost;
			public readonly decimal FullCost;
			public readonly int BonusCount;
			public readonly int PhonogramsCount;

			public DayInfo(decimal cost, decimal fullCost, int bonusCount, int phonogramsCount)
			{
				Cost = cost;
				FullCost = fullCost;
				BonusCount = bonusCount;
				PhonogramsCount = phonogramsCount;
			}
		}
	}
}
