/*
 * Holds one closed day of a broadcast grid, as the grid's id and the date, both plainly settable
 * with no checks.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Закрытый день сетки вещания.
    /// </summary>
    public class ClosedDay : BusinessEntity
    {
        private int scheduleId;
        /// <summary>
        /// Keeps whatever time of day it is given, since nothing here cuts it to the date.
        /// </summary>
        private DateTime day;

        public ClosedDay()
        {
        }

        public int ScheduleId
        {
            get { return scheduleId; }
            set { scheduleId = value; }
        }

        public DateTime Day
        {
            get { return day; }
            set { day = value; }
        }
    }
}
