using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
	/// <summary>
	/// Compares tariffing steps by the single field chosen at construction. A null on either side,
	/// or an unknown sort type, counts as equal.
	/// </summary>
	public class StepTariffingItemComparer : IComparer<StepTariffingItem>
	{
		public enum SortType
		{
			byId = 0,
			byScaleId, 
			byMinDuration, 
			byMaxDuration, 
			byRatio
		}
		SortType CurrentSortType;

		public StepTariffingItemComparer(SortType sortType)
		{
			CurrentSortType = sortType;
		}
		public int Compare(StepTariffingItem object1,
		   StepTariffingItem object2)
		{
			if (object1 == null || object2 == null) return 0;
			switch (CurrentSortType)
			{
				case SortType.byId:
					return object1.Id.CompareTo(object2.Id);
				case SortType.byScaleId:
					return object1.TariffScaleId.CompareTo(object2.TariffScaleId);
				case SortType.byMinDuration:
					return object1.MinDuration.CompareTo(object2.MinDuration);
				case SortType.byMaxDuration:
					return object1.MaxDuration.CompareTo(object2.MaxDuration);
				case SortType.byRatio:
					return object1.Ratio.CompareTo(object2.Ratio);
				default:
					return 0;
			}
		}
	}
	/// <summary>
	/// One step of a tariff scale: a duration band from MinDuration to MaxDuration and the ratio
	/// applied within it.
	/// </summary>
	public class StepTariffingItem : BusinessEntity
	{
		public StepTariffingItem()
		{
		}
		public StepTariffingItem(int id) : base(id)
		{
		}

		private int tariffScaleId;
		private decimal minDuration;
		private decimal maxDuration;
		private decimal ratio;

		public int TariffScaleId
		{
			get { return tariffScaleId; }
			set { tariffScaleId = value; }
		}

		public decimal MinDuration
		{
			get { return minDuration; }
			set { minDuration = value; }
		}

		public decimal MaxDuration
		{
			get { return maxDuration; }
			set { maxDuration = value; }
		}
		public decimal Ratio
		{
			get { return ratio; }
			set { ratio = value; }
		}
		/// <summary>
		/// The band includes its minimum and excludes its maximum, except when the maximum equals
		/// short.MaxValue, which leaves the top open. With min 10 and max 20, durations 10 and 19
		/// match but 20 does not. With max 32767, a duration of 40000 matches.
		/// </summary>
		public bool IsBorder(int phDuration)
		{
			return minDuration <= phDuration && (phDuration < maxDuration || maxDuration == short.MaxValue);
		}
		/// <summary>
		/// Unlike a bare new instance, the copy keeps the same Id.
		/// </summary>
		public StepTariffingItem CreateCopy()
		{
			return new StepTariffingItem(Id)
			{
				MinDuration = minDuration,
				MaxDuration = maxDuration,
				Ratio = ratio,
				TariffScaleId = tariffScaleId
			};
		}
	}
}
