namespace storm.controls.planningGrid
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using PowerCollections;

    /// <summary>
    /// Array with values compression. 
    /// </summary>
    /// <typeparam name="T">Data type.</typeparam>
    internal class RleArray<T> : IEnumerable<T>
    {
        /// <summary>
        /// External indices start at firstIndex and map to storage position index minus firstIndex;
        /// for example, with firstIndex 10, index 12 is stored at position 2.
        /// </summary>
        private readonly int firstIndex;

        private readonly RleList<T> list = new RleList<T>();

        #region Constructors
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="firstIndex">Index of the first element.</param>
        /// <param name="list">Array data.</param>
        protected RleArray(int firstIndex, RleList<T> list)
        {
            // The given list is used as it is, not copied, so the caller must not keep changing
            // it.
            this.list = list;
            this.firstIndex = firstIndex;
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="firstIndex">Index of the first element.</param>
        /// <param name="lastIndex">Index of the last element.</param>
        public RleArray(int firstIndex, int lastIndex)
        {
            this.firstIndex = firstIndex;
            // Count is lastIndex minus firstIndex plus 1 because both bounds are inclusive; for
            // example, 5 through 9 gives 5 default elements held as one run.
            this.list.Insert(0, default(T), lastIndex - firstIndex + 1);
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="range">Range of indices.</param>
        public RleArray(ListRange range)
        {
            this.firstIndex = range.Index;
            this.list.Insert(0, default(T), range.Count);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Number of elements.
        /// </summary>
        /// <returns>number of positions</returns>
        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>
        /// Index of the first element.
        /// </summary>
        public int FirstIndex
        {
            get { return this.firstIndex; }
        }

        /// <summary>
        /// Index of the last element.
        /// </summary>
        public int LastIndex
        {
            // For example, with firstIndex 10 and Count 5 this gives 14; an empty array gives
            // firstIndex minus 1.
            get { return this.firstIndex + this.list.Count - 1; }
        }

        /// <summary>
        /// Range of all indices.
        /// </summary>
        public ListRange All
        {
            get
            {
                return new ListRange(this.FirstIndex, this.Count);
            }
        }
        #endregion

        #region Indexer
        /// <summary>
        /// Array element accessor.
        /// </summary>
        /// <param name="index">Index of an element.</param>
        /// <returns>Element at position index</returns>
        public T this[int index]
        {
            // No bounds check happens here; an index below FirstIndex or above LastIndex maps
            // outside the storage and is left to the underlying list to reject.
            get { return this.list[index - this.firstIndex]; }
            set { this.list[index - this.firstIndex] = value; }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Fills array with value.
        /// </summary>
        /// <param name="value">Value.</param>
        public void Fill(T value)
        {
            this.Fill(value, this.All);
        }

        /// <summary>
        /// Fills an array range with value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="range">An array range.</param>
        public void Fill(T value, ListRange range)
        {
            // The range arrives in external indices and is shifted to storage positions; the
            // reverse shift is applied to ranges coming back out.
            this.list.Fill(value, range.Index - this.firstIndex, range.Count);
        }

        /// <summary>
        /// Fills an array range with value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="from">Index of the first element in the range.</param>
        /// <param name="count">Number of elements in the range.</param>
        public void Fill(T value, int from, int count)
        {
            this.Fill(value, new ListRange(from, count));
        }

        /// <summary>
        /// Converts elements in specified range.
        /// </summary>
        /// <param name="range">Range.</param>
        /// <param name="converter">Conversion delegate.</param>
        public void Convert(ListRange range, Converter<T, T> converter)
        {
            this.list.Convert(new ListRange(range.Index - this.firstIndex, range.Count), converter);
        }

        /// <summary>
        /// Converts all elements in the list.
        /// </summary>
        /// <param name="converter">Conversion delegate.</param>
        public void Convert(Converter<T, T> converter)
        {
            this.Convert(this.All, converter);
        }
        #endregion

        /// <summary>
        /// Returns a sequence of all different values in the list.
        /// </summary>
        /// <returns>Sequence of all different values in the list.</returns>
        public IEnumerable<T> GetDifferentValues()
        {
            return this.list.GetDifferentValues();
        }

        /// <summary>
        /// Returns a sequence of the ranges where the specified value was found.
        /// </summary>
        /// <param name="value">A value to find in the list.</param>
        /// <returns>A sequence of the ranges where the specified value was found.</returns>
        public IEnumerable<ListRange> RangesOf(T value)
        {
            foreach (ListRange range in this.list.RangesOf(value))
                yield return new ListRange(range.Index + this.firstIndex, range.Count);
        }

        /// <summary>
        /// Returns a set that contains an element if the value of this element in the original list equals to the specified value.
        /// </summary>
        /// <param name="value">A value to find in the list.</param>
        /// <returns>A set that contains an element if the value of this element in the original list equals to the specified value.</returns>
        public RleArray<bool> SetOf(T value)
        {
            // The result keeps the same firstIndex, so its indices line up with this array's
            // indices.
            return new RleArray<bool>(this.firstIndex, this.list.SetOf(value));
        }

        /// <summary>
        /// Returns a sequence of indices of the list where the specified value was found.
        /// </summary>
        /// <param name="value">A value to find in the list.</param>
        /// <returns>A sequence of indices of the list where the specified value was found.</returns>
        public IEnumerable<int> IndicesOf(T value)
        {
            foreach (ListRange range in this.RangesOf(value))
                foreach (int i in range)
                    yield return i;
        }

        /// <summary>
        /// Returns true if all the elementes in the list have same value, false otherwise.
        /// </summary>
        /// <returns>True if all the elementes in the list have same value, false otherwise.</returns>
        public bool IsPlain()
        {
            return this.IsPlain(this.All);
        }

        /// <summary>
        /// Returns true if all the elementes in the specified range have same value, false otherwise.
        /// </summary>
        /// <param name="range">A list range.</param>
        /// <returns>True if all the elementes in the specified range have same value, false otherwise.</returns>
        public bool IsPlain(ListRange range)
        {
            return this.list.IsPlain(range.Index - this.firstIndex, range.Count);
        }

        /// <summary>
        /// Returns true if all the elementes in specified range have same value, false otherwise.
        /// </summary>
        /// <param name="from">Index of the first element of a range to check.</param>
        /// <param name="count">Number of elements of a range to check.</param>
        public bool IsPlain(int from, int count)
        {
            return this.IsPlain(new ListRange(from, count));
        }

        /// <summary>
        /// Returns a sequence of all the ranges in the original list in a compressed form.
        /// </summary>
        public IEnumerable<ListRange> AllRanges
        {
            get
            {
                foreach (ListRange range in this.list.AllRanges)
                    yield return new ListRange(range.Index + this.firstIndex, range.Count);
            }
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) { return true; }

            RleArray<T> that = obj as RleArray<T>;
            if (that == null) { return false; }

            // Two arrays are equal only when they start at the same index and hold equal lists, so
            // equal contents at different offsets are not equal.
            return that.firstIndex == this.firstIndex && this.list.Equals(that.list);
        }

        public override int GetHashCode()
        {
            // Combines the same two parts that Equals compares, so equal arrays always produce
            // equal hash codes.
            return this.list.GetHashCode() ^ this.firstIndex;
        }
        #endregion


        #region IEnumerable<T> Members
        /// <summary>
        /// Returns enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Yields values in storage order starting at FirstIndex, without the indices
            // themselves.
            return this.list.GetEnumerator();
        }
        #endregion
        #region IEnumerable Members
        /// <summary>
        /// Returns enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
