/*
 * Holds a customer's media plan: header values such as dates, status, cost and reservation are
 * plain settable fields. Its phonograms are read lazily through the accessor given at
 * construction, on the first read of Phonograms or NumberPhonogramsMap. LoadPhonograms builds the
 * list and the number map in one pass, so the two always come from the same read. ReloadPhonograms
 * reads them again at once rather than waiting for the next use. A plan that IsNew reports as new
 * gets an empty list without a database call.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Медиаплан заказчика. Its phonograms are read from the database on first use and kept until
    /// ReloadPhonograms; a new plan has none.
    /// </summary>
    public class MediaPlan : BusinessEntity, IMediaPlan
    {
        /// <summary>
        /// Fixed at construction and used only to load phonograms. With a null accessor, a stored
        /// plan fails with NullReferenceException on its first phonogram read.
        /// </summary>
        private readonly MediaPlanDBAccessor dbAccessor;
        private string name;
        private DateTime beginDate;
        private DateTime endDate;
        private DateTime modifyDate;
        private MediaPlanStatus status;
        private MediaPlanStatus? prevStatus;
        private Covenantee covenantee;
        private Schedule schedule;
        private TariffScale tariffScale;
        private User user;
        /// <summary>
        /// Null here is distinct from zero; nothing in this class computes either cost.
        /// </summary>
        private decimal? cost;
        private decimal? releasedCost;
        private PaymentWay? payment;
        private int? reservTerm;
        private DateTime? reservDateFrom;
        /// <summary>
        /// Blocks and discounts start empty, not null, so they can be enumerated before anything is
        /// assigned.
        /// </summary>
        private IEnumerable<MediaPlanBlock> blocks = new MediaPlanBlock[0];
        private IEnumerable<UsedDiscount> usedDiscounts = new List<UsedDiscount>();
        /// <summary>
        /// A null list means the phonograms are not loaded yet. It and numberPhonogramsMap are
        /// always set together.
        /// </summary>
        private List<Phonogram> phonograms;
        private Dictionary<short, Phonogram> numberPhonogramsMap;

        /// <summary>
        /// A new plan: status None, today's dates.
        /// </summary>
        public MediaPlan(MediaPlanDBAccessor dbAccessor)
        {
            this.dbAccessor = dbAccessor;
            // A new plan has begin and end at today's midnight, while modifyDate carries the
            // current time of day.
            this.status = MediaPlanStatus.None;
            this.beginDate = DateTime.Today;
            this.endDate = DateTime.Today;
            this.modifyDate = DateTime.Now;
        }

        public MediaPlan(MediaPlanDBAccessor dbAccessor, int id)
            : base(id)
        {
            // Leaves status at the enum's default value, dates at DateTime.MinValue and nullable
            // fields null.
            this.dbAccessor = dbAccessor;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public DateTime BeginDate
        {
            get { return beginDate; }
            set { beginDate = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { modifyDate = value; }
        }

        public MediaPlanStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// The status held before a reservation; null when the plan is not reserved.
        /// </summary>
        public MediaPlanStatus? PrevStatus
        {
            get { return prevStatus; }
            set { prevStatus = value; }
        }

        public Covenantee Covenantee
        {
            get { return covenantee; }
            set { covenantee = value; }
        }

        public Schedule Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }

        public TariffScale TariffScale
        {
            get { return tariffScale; }
            set { tariffScale = value; }
        }

        public User User
        {
            get { return user; }
            set { user = value; }
        }

        public decimal? Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        public decimal? ReleasedCost
        {
            get { return releasedCost; }
            set { releasedCost = value; }
        }

        public PaymentWay? Payment
        {
            get { return payment; }
            set { payment = value; }
        }

        /// <summary>
        /// Reservation term in hours, counted from ReservDateFrom.
        /// </summary>
        public int? ReservTerm
        {
            get { return reservTerm; }
            set { reservTerm = value; }
        }

        public DateTime? ReservDateFrom
        {
            get { return reservDateFrom; }
            set { reservDateFrom = value; }
        }

        public IEnumerable<MediaPlanBlock> Blocks
        {
            get { return blocks; }
            set { blocks = value; }
        }

        public IEnumerable<UsedDiscount> UsedDiscounts
        {
            get { return usedDiscounts; }
            set { usedDiscounts = value; }
        }

        public IEnumerable<Phonogram> Phonograms
        {
            get
            {
                // Tests the list, not the map, as the trigger for loading.
                if (phonograms == null)
                    LoadPhonograms();
                return phonograms;
            }
        }

        /// <summary>
        /// The plan's phonograms by plan number.
        /// </summary>
        public Dictionary<short, Phonogram> NumberPhonogramsMap
        {
            get
            {
                // Tests the list rather than the map since both are set in the same load, so
                // reading only the map also triggers it.
                if (phonograms == null)
                    LoadPhonograms();
                return numberPhonogramsMap;
            }
        }

        /// <summary>
        /// Drops the loaded phonograms, so the next use reads them from the database again.
        /// </summary>
        public void ReloadPhonograms()
        {
            phonograms = null;
            numberPhonogramsMap = null;
            // Reloads immediately, so a database error surfaces in this call rather than on the
            // next read.
            LoadPhonograms();
        }

        private void LoadPhonograms()
        {
            // A plan IsNew reports as new has no stored rows, so it gets an empty list and never
            // calls the accessor.
            phonograms = IsNew()
                ? new List<Phonogram>()
                : dbAccessor.GetPhonograms(this);
            // Keyed by PlanNumber: when two phonograms share a number, such as 3, the later one
            // overwrites the earlier. The map then holds fewer entries than the list.
            numberPhonogramsMap = new Dictionary<short, Phonogram>();
            foreach (Phonogram phonogram in phonograms)
                numberPhonogramsMap[phonogram.PlanNumber] = phonogram;
        }
    }
}
