namespace storm.controls.PowerCollections
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A range of list positions: the index of its first element and the number of elements.
    /// </summary>
    public struct ListRange : IEnumerable<int>
    {
        /// <summary>
        /// Index of the first element.
        /// </summary>
        public readonly int Index;

        /// <summary>
        /// Number of elements.
        /// </summary>
        public readonly int Count;

        public ListRange(int index, int count)
        {
            this.Index = index;
            this.Count = count;
        }

        /// <summary>
        /// Enumerates the indices of the range.
        /// </summary>
        public IEnumerator<int> GetEnumerator()
        {
            for (int i = this.Index; i < this.Index + this.Count; i++)
                yield return i;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
