namespace storm.controls.PowerCollections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// List with run-length compression: equal neighbouring values are kept as one run.
    /// </summary>
    /// <typeparam name="T">Data type.</typeparam>
    public class RleList<T> : IEnumerable<T>
    {
        private class Run
        {
            public T Value;
            public int Count;

            public Run(T value, int count)
            {
                this.Value = value;
                this.Count = count;
            }
        }

        private static readonly IEqualityComparer<T> comparer = EqualityComparer<T>.Default;

        private readonly List<Run> runs = new List<Run>();

        private int count;

        /// <summary>
        /// Number of elements.
        /// </summary>
        public int Count
        {
            get { return this.count; }
        }

        /// <summary>
        /// Element accessor.
        /// </summary>
        public T this[int index]
        {
            get
            {
                int offset;
                return this.runs[this.FindRun(index, out offset)].Value;
            }
            set { this.Fill(value, index, 1); }
        }

        /// <summary>
        /// Inserts count copies of value before the element at index.
        /// </summary>
        public void Insert(int index, T value, int count)
        {
            if (index < 0 || index > this.count)
                throw new ArgumentOutOfRangeException("index");
            if (count <= 0)
                return;
            int at = this.Split(index);
            this.runs.Insert(at, new Run(value, count));
            this.count += count;
            this.Merge(at);
        }

        /// <summary>
        /// Sets count elements starting at index to value.
        /// </summary>
        public void Fill(T value, int index, int count)
        {
            this.CheckRange(index, count);
            if (count == 0)
                return;
            int first = this.Split(index);
            int last = this.Split(index + count);
            this.runs.RemoveRange(first, last - first);
            this.runs.Insert(first, new Run(value, count));
            this.Merge(first);
        }

        /// <summary>
        /// Converts the elements of a range; each run is converted once.
        /// </summary>
        public void Convert(ListRange range, Converter<T, T> converter)
        {
            this.CheckRange(range.Index, range.Count);
            if (range.Count == 0)
                return;
            int first = this.Split(range.Index);
            int last = this.Split(range.Index + range.Count);
            for (int i = first; i < last; i++)
                this.runs[i].Value = converter(this.runs[i].Value);
            for (int i = last; i >= first; i--)
                this.Merge(i);
        }

        /// <summary>
        /// Returns a sequence of all different values in the list.
        /// </summary>
        public IEnumerable<T> GetDifferentValues()
        {
            List<T> values = new List<T>();
            foreach (Run run in this.runs)
                if (!values.Exists(delegate(T v) { return comparer.Equals(v, run.Value); }))
                    values.Add(run.Value);
            return values;
        }

        /// <summary>
        /// Returns the ranges where the value stands.
        /// </summary>
        public IEnumerable<ListRange> RangesOf(T value)
        {
            foreach (ListRange range in this.AllRanges)
                if (comparer.Equals(this[range.Index], value))
                    yield return range;
        }

        /// <summary>
        /// Returns a list that holds true where this list holds the value.
        /// </summary>
        public RleList<bool> SetOf(T value)
        {
            RleList<bool> result = new RleList<bool>();
            foreach (Run run in this.runs)
                result.Insert(result.Count, comparer.Equals(run.Value, value), run.Count);
            return result;
        }

        /// <summary>
        /// Returns true if all the elements of the range have one value.
        /// </summary>
        public bool IsPlain(int index, int count)
        {
            this.CheckRange(index, count);
            if (count == 0)
                return true;
            int offset;
            int run = this.FindRun(index, out offset);
            return this.runs[run].Count - offset >= count;
        }

        /// <summary>
        /// The ranges of the runs, in order.
        /// </summary>
        public IEnumerable<ListRange> AllRanges
        {
            get
            {
                int index = 0;
                foreach (Run run in this.runs)
                {
                    yield return new ListRange(index, run.Count);
                    index += run.Count;
                }
            }
        }

        public override bool Equals(object obj)
        {
            RleList<T> that = obj as RleList<T>;
            if (that == null || that.runs.Count != this.runs.Count)
                return false;
            for (int i = 0; i < this.runs.Count; i++)
                if (that.runs[i].Count != this.runs[i].Count || !comparer.Equals(that.runs[i].Value, this.runs[i].Value))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = this.count;
            foreach (Run run in this.runs)
                hash = hash * 31 + run.Count ^ (run.Value == null ? 0 : comparer.GetHashCode(run.Value));
            return hash;
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (Run run in this.runs)
                for (int i = 0; i < run.Count; i++)
                    yield return run.Value;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void CheckRange(int index, int count)
        {
            if (index < 0 || count < 0 || index + count > this.count)
                throw new ArgumentOutOfRangeException("index");
        }

        /// <summary>
        /// Finds the run holding the element at index and the element's offset in it.
        /// </summary>
        private int FindRun(int index, out int offset)
        {
            if (index < 0 || index >= this.count)
                throw new ArgumentOutOfRangeException("index");
            int start = 0;
            for (int i = 0; i < this.runs.Count; i++)
            {
                if (index < start + this.runs[i].Count)
                {
                    offset = index - start;
                    return i;
                }
                start += this.runs[i].Count;
            }
            throw new ArgumentOutOfRangeException("index");
        }

        /// <summary>
        /// Makes a run boundary before the element at index and returns the number of the run that starts there.
        /// </summary>
        private int Split(int index)
        {
            if (index == this.count)
                return this.runs.Count;
            int offset;
            int i = this.FindRun(index, out offset);
            if (offset == 0)
                return i;
            Run run = this.runs[i];
            this.runs.Insert(i + 1, new Run(run.Value, run.Count - offset));
            run.Count = offset;
            return i + 1;
        }

        /// <summary>
        /// Joins the run at i with its neighbours where they hold equal values.
        /// </summary>
        private void Merge(int i)
        {
            if (i + 1 < this.runs.Count && i >= 0 && comparer.Equals(this.runs[i].Value, this.runs[i + 1].Value))
            {
                this.runs[i].Count += this.runs[i + 1].Count;
                this.runs.RemoveAt(i + 1);
            }
            if (i > 0 && i < this.runs.Count && comparer.Equals(this.runs[i - 1].Value, this.runs[i].Value))
            {
                this.runs[i - 1].Count += this.runs[i].Count;
                this.runs.RemoveAt(i);
            }
        }
    }
}
