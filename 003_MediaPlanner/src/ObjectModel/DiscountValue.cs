/*
 * Holds one discount's settings: its name, type, apply method, tariff scale, and a default value
 * with minimum and maximum bounds stored as shorts. Clone copies those fields onto a new instance.
 */
using System;

namespace MediaPlanner.ObjectModel
{
	/// <summary>
	/// Описывает категорию со всеми полями значений 
	/// дискоунтах, принадлежить категории 
	/// </summary>
	public class DiscountValue : BusinessEntity, System.ICloneable
	{
		public DiscountValue()
		{
			// The bounds and the default all start at zero, so a new discount begins as a fixed
			// zero value.
			minValue = 0;
			maxValue = minValue;
			defaultValue = minValue;
		}

		public DiscountValue(int id) : base(id)
		{
		}
		private TariffScale tariffScale;
		private DiscountType type ;
		private short defaultValue;
		private short minValue;
		private short maxValue;
		private DiscountApplyMethod applyMethod;
		private string name;

		public TariffScale TariffScale
		{
			get { return tariffScale; }
			set { tariffScale = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public DiscountApplyMethod ApplyMethod
		{
			get { return applyMethod; }
			set { applyMethod = value; }
		}

		public short DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		public short MinValue
		{
			get { return minValue; }
			set { minValue = value; }
		}

		public short MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		public DiscountType Type
		{
			get { return type; }
			set { type = value; }
		}

		#region ICloneable Members

		/// <summary>
		/// The new object comes from the parameterless constructor and then gets this instance's
		/// fields. The tariffScale reference is shared, not copied.
		/// </summary>
		public object Clone()
		{
			DiscountValue clone =  new DiscountValue();
			clone.applyMethod = applyMethod;
			clone.defaultValue = defaultValue;
			clone.maxValue = maxValue;
			clone.minValue = minValue;
			clone.name = name;
			clone.tariffScale = tariffScale;
			clone.type = type;
			return clone;
		}

		#endregion
	}
}
