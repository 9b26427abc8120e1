/*
 * Serializable offset setting tied to one schedule by id. The schedule name is kept in memory
 * only.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Statick block
    /// </summary>
    [Serializable]
    public class StaticBlock
    {
        /// <summary>
        /// Excluded from serialization, so ScheduleName is null after a round trip, while
        /// ScheduleId and the offset survive.
        /// </summary>
        [NonSerialized]
        string scheduleName;
        private int staticValue;
        private int scheduleId;

        public StaticBlock()
        { }
        public StaticBlock(Schedule schedule)
        {
            this.scheduleId = schedule.Id;
            this.scheduleName = schedule.Name;
            this.staticValue = 0;
        }

        public int ScheduleId
        {
            get { return this.scheduleId; }
            set { this.scheduleId = value; }
        }

        /// <summary>
        /// MediaPlanUtils.GetStaticBlockValue multiplies this by 1000 to get milliseconds, so 5
        /// becomes 5000. The schedule constructor starts it at 0.
        /// </summary>
        public int StaticOffsetValue
        {
            get { return this.staticValue; }
            set { this.staticValue = value; }
        }

        public string ScheduleName
        {
            get {return this.scheduleName; }
            set { this.scheduleName = value; }
        }
    }
}
