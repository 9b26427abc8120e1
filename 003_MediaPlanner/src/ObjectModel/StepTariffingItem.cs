using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
	/// <summary>
	/// Orders step tariff items by one chosen field; null on either side counts as equal.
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
					// Equal keys give 1 in both directions, so the order among equal items is not
					// stable.
					if (object1.Id >= object2.Id)
						return 1;
					else
						return -1;
				case SortType.byScaleId:
					if (object1.TariffScaleId >= object2.TariffScaleId)
						return 1;
					else
						return -1;
				case SortType.byMinDuration:
					if (object1.MinDuration >= object2.MinDuration)
						return 1;
					else
						return -1;
				case SortType.byMaxDuration:
					if (object1.MaxDuration >= object2.MaxDuration)
						return 1;
					else
						return -1;
				case SortType.byRatio:
					if (object1.Ratio >= object2.Ratio)
						return 1;
					else
						return -1;
				default:
					return 0;
			}
		}
	}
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
		public bool IsBorder(int phDuration)
		{
			// The range includes its minimum and excludes its maximum, except that a maximum of
			// short.MaxValue means no upper bound. Example: 10..20 holds 10 but not 20.
			return minDuration <= phDuration && (phDuration < maxDuration || maxDuration == short.MaxValue);
		}
		/// <summary>
		/// The copy keeps the Id, unlike DiscountValue.Clone.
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
