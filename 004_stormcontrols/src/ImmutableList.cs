namespace storm.controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Immutable list.
    /// </summary>
    /// <typeparam name="T">Data type.</typeparam>
    [Serializable]
    public sealed class ImmutableList<T> : IEnumerable<T>
    {
        private T[] data;
        
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="data">List data.</param>
        public ImmutableList(IEnumerable<T> data)
        {
            // Copying into a new array detaches the list from the source sequence; a null sequence
            // throws here.
            this.data = new List<T>(data).ToArray();
        }

        /// <summary>
        /// Returns data as array.
        /// </summary>
        /// <returns>List data.</returns>
        public T[] ToArray()
        {
            // A fresh copy is returned so that writes to the result never reach the stored data.
            T[] result = new T[this.data.Length];

            this.data.CopyTo(result, 0);

            return result;
        }

        #region IEnumerable<T> Members
        /// <summary>
        /// Returns enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // The enumerator reads the private array directly, with no copy, which is safe only
            // because nothing ever writes to the array after construction.
            return ((IEnumerable<T>)this.data).GetEnumerator();
        }
        #endregion

        #region IEnumerable Members
        /// <summary>
        /// Returns enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
