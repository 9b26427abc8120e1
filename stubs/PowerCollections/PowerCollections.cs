// Stand-in for the Wintellect.PowerCollections library, which NuGet does not serve: the pair,
// the set, the binary predicate and the algorithms that the plug-in calls, with only those members.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A predicate over two values of one type.
    /// </summary>
    public delegate bool BinaryPredicate<T>(T item1, T item2);

    /// <summary>
    /// Two values kept together; equal when both values are equal, so it serves as a dictionary key.
    /// </summary>
    [Serializable]
    public struct Pair<TFirst, TSecond> : IEquatable<Pair<TFirst, TSecond>>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public bool Equals(Pair<TFirst, TSecond> other)
        {
            return EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(Second, other.Second);
        }

        public override bool Equals(object obj)
        {
            return obj is Pair<TFirst, TSecond> && Equals((Pair<TFirst, TSecond>)obj);
        }

        public override int GetHashCode()
        {
            int h1 = First == null ? 0 : EqualityComparer<TFirst>.Default.GetHashCode(First);
            int h2 = Second == null ? 0 : EqualityComparer<TSecond>.Default.GetHashCode(Second);
            return (h1 * 397) ^ h2;
        }

        public override string ToString()
        {
            return string.Format("First: {0}, Second: {1}", First, Second);
        }
    }

    /// <summary>
    /// A collection of distinct items.
    /// </summary>
    [Serializable]
    public class Set<T> : ICollection<T>
    {
        readonly HashSet<T> items = new HashSet<T>();

        /// <summary>
        /// Adds the item; returns true when it was already in the set (the item is then replaced).
        /// </summary>
        public bool Add(T item)
        {
            bool existed = items.Remove(item);
            items.Add(item);
            return existed;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Algorithms over collections.
    /// </summary>
    public static class Algorithms
    {
        /// <summary>
        /// The items of the collection in an array, in enumeration order.
        /// </summary>
        public static T[] ToArray<T>(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            return new List<T>(collection).ToArray();
        }

        /// <summary>
        /// A lazy view of the collection with each item converted; the converter runs as the
        /// result is enumerated.
        /// </summary>
        public static IEnumerable<TDest> Convert<TSource, TDest>(IEnumerable<TSource> sourceCollection, Converter<TSource, TDest> converter)
        {
            if (sourceCollection == null)
                throw new ArgumentNullException("sourceCollection");
            if (converter == null)
                throw new ArgumentNullException("converter");
            return ConvertIterator(sourceCollection, converter);
        }

        static IEnumerable<TDest> ConvertIterator<TSource, TDest>(IEnumerable<TSource> sourceCollection, Converter<TSource, TDest> converter)
        {
            foreach (TSource item in sourceCollection)
                yield return converter(item);
        }

        /// <summary>
        /// The first item that matches the predicate, or default(T) when none does.
        /// </summary>
        public static T FindFirstWhere<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            foreach (T item in collection)
            {
                if (predicate(item))
                    return item;
            }
            return default(T);
        }
    }
}
