/*
 * Holds one placement of a plan's phonogram in an advertising block as plain settable fields with
 * no checks. It links to its plan by object and to the phonogram by plan number, and it marks the
 * placement's version.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Размещение ролика медиаплана в блоке рекламы (строка mp_positions).
    /// </summary>
    public class Position : BusinessEntity
    {
        private short blockNumber;
        private DateTime date;
        private bool first;
        /// <summary>
        /// Refers to the plan object itself, and stays null until it is set.
        /// </summary>
        private MediaPlan mediaPlan;
        /// <summary>
        /// A short, like the keys of MediaPlan.NumberPhonogramsMap, so it can be used to look up
        /// the placed phonogram there.
        /// </summary>
        private short planNumber;
        /// <summary>
        /// Null is distinct from false here, and nothing ties this flag to releaseDate.
        /// </summary>
        private bool? released;
        private DateTime? releaseDate;
        private User user;
        /// <summary>
        /// Nothing checks the range. MediaPlanBlockVersion defines 0 for the manager's version and
        /// 1 for the formal one.
        /// </summary>
        private int version;

        public Position()
        {
        }

        public Position(int id)
            : base(id)
        {
        }

        public short BlockNumber
        {
            get { return blockNumber; }
            set { blockNumber = value; }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public bool First
        {
            get { return first; }
            set { first = value; }
        }

        public MediaPlan MediaPlan
        {
            get { return mediaPlan; }
            set { mediaPlan = value; }
        }

        public short PlanNumber
        {
            get { return planNumber; }
            set { planNumber = value; }
        }

        public bool? Released
        {
            get { return released; }
            set { released = value; }
        }

        public DateTime? ReleaseDate
        {
            get { return releaseDate; }
            set { releaseDate = value; }
        }

        public User User
        {
            get { return user; }
            set { user = value; }
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }
    }
}
