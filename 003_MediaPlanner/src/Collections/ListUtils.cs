using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Wintellect.PowerCollections;

namespace MediaPlanner.Collections
{
    public static class ListUtils
    {
        public static int Count<T>(IEnumerable<T> seq)
        {
            int count = 0;
            foreach (T item in seq)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Lazy: the predicate runs only as the result is enumerated, and again on each new
        /// enumeration.
        /// </summary>
        public static IEnumerable<T> Filter<T>(IEnumerable<T> seq, Predicate<T> predicate)
        {
            foreach (T item in seq)
            {
                if (predicate(item))
                    yield return item;
            }
        }

        /// <summary>
        /// On no match the out value is default(T), so the return value, not the result, tells
        /// whether an item was found.
        /// </summary>
        public static bool Find<T>(IEnumerable<T> seq, Predicate<T> predicate, out T result)
        {
            foreach (T item in seq)
            {
                if (predicate(item))
                {
                    result = item;
                    return true;
                }
            }

            result = default(T);
            return false;
        }

        /// <summary>
        /// Lazy like Filter; the mapper runs once per item per enumeration.
        /// </summary>
        public static IEnumerable<U> Map<T, U>(IEnumerable<T> seq, Fun<T, U> mapper)
        {
            foreach (T item in seq)
            {
                yield return mapper(item);
            }
        }

        /// <summary>
        /// Метод, аналогичный List.GetRange, только для использования с IEnumerable
        /// </summary>
        public static IEnumerable<T> Range<T>(IList<T> list, int startIndex, int endIndex)
        {
            // Both ends are inclusive, unlike List.GetRange which takes a count. Example: 2 to 4
            // yields indexes 2, 3 and 4. Bounds are checked only when an item is read.
            for (int i = startIndex; i <= endIndex; i++)
                yield return list[i];
        }

        /// <summary>
        /// Check that all elements match predicate
        /// </summary>
        public static bool TrueForAll<T>(IEnumerable<T> seq, Predicate<T> predicate)
        {
            // An empty sequence gives true.
            foreach (T item in seq)
            {
                if (!predicate(item))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Возвращает элементы перечисления в виде массива
        /// </summary>
        public static T[] ToArray<T>(IEnumerable<T> seq)
        {
            List<T> list = new List<T>();
            foreach (T item in seq)
            {
                list.Add(item);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Ищет максимум от последовательности
        /// </summary>
        /// <typeparam name="T">тип, в котором определен Max</typeparam>
        /// <param name="seq">объекты типа <see cref="T"/></param>
        /// <returns>Максимальное значение</returns>
        public static T Max<T>(IEnumerable<T> seq) where T : IComparable<T>
        {
            // On ties the first maximal item is kept, because only strictly greater items replace
            // it.
            return Max<T>(seq, delegate(T x, T y)
                {
                    return x.CompareTo(y);
                });
        }

        /// <summary>
        /// Ищет максимум от последовательности
        /// </summary>
        /// <typeparam name="T">тип, в котором определены аргументы метода сравнения</typeparam>
        /// <param name="seq">объекты типа <see cref="T"/></param>
        /// <param name="comparer">делегат, определяющий метод сравнения двух объектов типа <see cref="T"/></param>
        /// <returns>Максимальное значение</returns>
        public static T Max<T>(IEnumerable<T> seq, Comparison<T> comparer)
        {
            return Max<T>(seq, delegate(T x, T y)
                {
                    return comparer(x, y) > 0;
                });
        }

        /// <summary>
        /// Ищет минимум от последовательности
        /// </summary>
        /// <typeparam name="T">тип, в котором определен Min</typeparam>
        /// <param name="seq">объекты типа <see cref="T"/></param>
        /// <returns>Минимальное значение</returns>
        public static T Min<T>(IEnumerable<T> seq) where T : IComparable<T>
        {
            return Min<T>(seq, delegate(T x, T y)
                {
                    return x.CompareTo(y);
                });
        }

        /// <summary>
        /// Ищет минимум от последовательности
        /// </summary>
        /// <typeparam name="T">тип, в котором определены аргументы метода сравнения</typeparam>
        /// <param name="seq">объекты типа <see cref="T"/></param>
        /// <param name="comparer">делегат, определяющий метод сравнения двух объектов типа <see cref="T"/></param>
        /// <returns>Минимальное значение</returns>
        public static T Min<T>(IEnumerable<T> seq, Comparison<T> comparer)
        {
            // Reuses the shared helper with a strictly-less relation, so the first minimal item
            // wins on ties.
            return Max<T>(seq, delegate(T x, T y)
                {
                    return comparer(x, y) < 0;
                });
        }

        /// <summary>
        /// Common code for calculating min & max
        /// </summary>
        private static T Max<T>(IEnumerable<T> seq, BinaryPredicate<T> relation)
        {
            // The first item is taken unconditionally, so default(T) never takes part in a
            // comparison. An empty sequence returns default(T) rather than throwing, which for
            // value types cannot be told apart from a real result.
            T maxValue = default(T);
            bool skipChecking = true;
            foreach (T item in seq)
            {
                if (skipChecking || relation(item, maxValue))
                {
                    maxValue = item;
                    skipChecking = false;
                }
            }

            return maxValue;
        }
    }
}
