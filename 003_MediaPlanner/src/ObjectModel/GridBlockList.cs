using System;
using System.Collections;
using System.Collections.Generic;
using Wintellect.PowerCollections;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// The grid blocks of one day in time order, with the placements that matched no block. The
    /// list is shared through reference counts: a new list holds one reference, each lookup of a
    /// cached day adds one (AddRef) and Dispose releases one; a list whose count fell to zero is
    /// read again on the next lookup.
    /// </summary>
    public class GridBlockList : IEnumerable<GridBlock>, IDisposable
    {
        private readonly List<GridBlock> blocks;
        private readonly DateTime date;
        private readonly List<Pair<DateTime, ReferenceSet<Phonogram>.ReferenceItem>> invalidPhonograms =
            new List<Pair<DateTime, ReferenceSet<Phonogram>.ReferenceItem>>();
        private int refCount = 1;

        public GridBlockList(IEnumerable<GridBlock> blocks, DateTime date)
        {
            this.blocks = new List<GridBlock>(blocks);
            this.date = date.Date;
        }

        public DateTime Date
        {
            get { return date; }
        }

        public int Count
        {
            get { return blocks.Count; }
        }

        public GridBlock this[int index]
        {
            get { return blocks[index]; }
        }

        /// <summary>
        /// Index of the block itself: blocks of one clock share their grid block id over the hours
        /// of a day, and entities of one id are equal.
        /// </summary>
        public int IndexOf(GridBlock block)
        {
            return blocks.FindIndex(item => ReferenceEquals(item, block));
        }

        /// <summary>
        /// Stored placements of the day that matched no block, with their stored date and time.
        /// </summary>
        public List<Pair<DateTime, ReferenceSet<Phonogram>.ReferenceItem>> InvalidPhonograms
        {
            get { return invalidPhonograms; }
        }

        public int RefCount
        {
            get { return refCount; }
        }

        public void AddRef()
        {
            refCount++;
        }

        public void Dispose()
        {
            if (refCount > 0)
                refCount--;
        }

        public IEnumerator<GridBlock> GetEnumerator()
        {
            return blocks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return blocks.GetEnumerator();
        }
    }
}
