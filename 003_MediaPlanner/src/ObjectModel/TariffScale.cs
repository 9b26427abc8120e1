/*
 * Tariff scale for a schedule: begin date, pricing type, discount cap and exchange rate, plus
 * lists of base costs, discount values and media plans that callers edit in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тарифная сетка
    /// </summary>
    public class TariffScale : BusinessEntity
    {
        private Schedule schedule;
        private DateTime beginDate;
        private TariffScaleType type;
        /// <summary>
        /// These lists are created once and returned directly by their properties, so callers
        /// change the same instances.
        /// </summary>
        private readonly List<DiscountValue> discountValues = new List<DiscountValue>();
        private readonly List<BaseCost> baseCosts = new List<BaseCost>();
        private List<MediaPlan> mediaPlans = new List<MediaPlan>();
        private decimal maxDiscountPercent;
        private decimal exchangeRate;

        /// <summary>
        /// Only this constructor sets defaults (today's date, rate 1.0, per-second type). The id
        /// overload leaves beginDate at DateTime's default, the rate at 0 and the type at its enum
        /// default.
        /// </summary>
        public TariffScale()
        {
            this.beginDate = DateTime.Now.Date;
            exchangeRate = 1.0m;
            type = TariffScaleType.PerSecond;
        }

        public TariffScale(int id) : base(id) { }

        public DateTime BeginDate
        {
            get { return this.beginDate; }
            set { this.beginDate = value; }
        }

        public TariffScaleType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public Schedule Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }

        public List<BaseCost> BaseCosts
        {
            get { return this.baseCosts; }
        }

        public decimal MaxDiscountPercent
        {
            get { return maxDiscountPercent; }
            set { maxDiscountPercent = value; }
        }

        public decimal ExchangeRate
        {
            get { return this.exchangeRate; }
            set { this.exchangeRate = value; }
        }

        /// <summary>
        /// Returns true as soon as any plan in the argument references this scale by Equals, and
        /// false for an empty collection. It checks the argument, not the MediaPlans list.
        /// </summary>
        public bool IsReadOnly(ICollection<MediaPlan> mediaPlans)
        {
            foreach (MediaPlan mediaPlan in mediaPlans)
            {
                if (this.Equals(mediaPlan.TariffScale))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Browsable(false) keeps this list out of property grids.
        /// </summary>
        [Browsable(false)]
        public IList<DiscountValue> DiscountValues
        {
            get { return discountValues; }
        }

        [Browsable(false)]
        public IList<MediaPlan> MediaPlans
        {
            get { return this.mediaPlans; }
        }
    }
}
