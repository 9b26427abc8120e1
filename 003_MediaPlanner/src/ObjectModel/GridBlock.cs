using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Блок сетки вещания на определенную дату (grid_blocks с play_blocks) и ролики, размещенные в
    /// нем. AcceptChanges fixes the current placements as the baseline that RejectChanges returns
    /// to.
    /// </summary>
    public class GridBlock : BusinessEntity
    {
        private class SavedItem
        {
            public ReferenceSet<Phonogram>.ReferenceItem Item;
            public int Number;
            public Dictionary<string, object> Parameters;
        }

        private int hour;
        private int duration;
        private int offset;
        private int runTime;
        private GridBlockType type;
        private Clock clock;
        private string name;
        private DateTime date;
        private readonly ReferenceSet<Phonogram> phonograms = new ReferenceSet<Phonogram>();
        private List<SavedItem> accepted = new List<SavedItem>();

        public GridBlock(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Час сетки (grid_clock_pos.hour_num).
        /// </summary>
        public int Hour
        {
            get { return hour; }
            set { hour = value; }
        }

        /// <summary>
        /// Длительность блока, мс.
        /// </summary>
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        /// <summary>
        /// Начало блока от начала часа, мс.
        /// </summary>
        public int Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Время звучания блока, мс.
        /// </summary>
        public int RunTime
        {
            get { return runTime; }
            set { runTime = value; }
        }

        public GridBlockType Type
        {
            get { return type; }
            set { type = value; }
        }

        public Clock Clock
        {
            get { return clock; }
            set { clock = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The day the block is on, without time.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Start of the block from the beginning of its day: the hour plus the offset within it.
        /// </summary>
        public TimeSpan DayOffset
        {
            get { return TimeSpan.FromHours(hour) + TimeSpan.FromMilliseconds(offset); }
        }

        /// <summary>
        /// Date and time the block starts.
        /// </summary>
        public DateTime DateTime
        {
            get { return date.Date + DayOffset; }
        }

        public ReferenceSet<Phonogram> Phonograms
        {
            get { return phonograms; }
        }

        /// <summary>
        /// Takes the current placements, with their numbers and parameters, as the baseline and
        /// forgets the removed ones.
        /// </summary>
        public void AcceptChanges()
        {
            accepted = new List<SavedItem>();
            foreach (ReferenceSet<Phonogram>.ReferenceItem item in phonograms)
            {
                SavedItem saved = new SavedItem();
                saved.Item = item;
                saved.Number = item.Number;
                saved.Parameters = new Dictionary<string, object>();
                foreach (string parameter in item.Parameters)
                    saved.Parameters[parameter] = item[parameter];
                accepted.Add(saved);
            }
            phonograms.ClearRemovedItems();
        }

        /// <summary>
        /// Returns the placements to the baseline of the last AcceptChanges.
        /// </summary>
        public void RejectChanges()
        {
            phonograms.Clear();
            foreach (SavedItem saved in accepted)
            {
                phonograms.Add(saved.Item);
                saved.Item.Number = saved.Number;
                foreach (KeyValuePair<string, object> parameter in saved.Parameters)
                    saved.Item[parameter.Key] = parameter.Value;
            }
            phonograms.ClearRemovedItems();
        }
    }
}
