/*
 * Keeps an ordered list of values, each wrapped in an entry carrying an id, a number and a bag of
 * named parameters, and keeps the entries taken out so they can be reported or reused. A
 * dictionary from id to list position is updated along with the list on insert, removal and
 * assignment, so lookups by id need no scan. Entries made here get negative ids from a counter
 * shared by all sets with the same T, while entries built with a given id may carry positive ids,
 * and only positive ids let two separate entries count as equal. Inserting or assigning an entry
 * resets its parameters to the defaults registered through AddParameter. Taking entries out
 * through Remove, RemoveAt, Clear or the indexer puts them on the removed list, which Insert(int,
 * T) searches first to revive an entry with an equal value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Wintellect.PowerCollections;

namespace MediaPlanner.ObjectModel
{
    public class ReferenceSet<T> : IList<ReferenceSet<T>.ReferenceItem>
    {
        /// <summary>
        /// Equality and hashing use Id while CompareTo uses Number, so sorting orders entries by
        /// Number, not by id or list position.
        /// </summary>
        public class ReferenceItem : IComparable<ReferenceItem>
        {
            public int Id;
            public int Number;
            public T Value;
            Dictionary<string, object> parameters;
            public ReferenceItem() { parameters = new Dictionary<string,object>(); }
            public ReferenceItem(T item, int id, int number) {
                this.parameters = new Dictionary<string, object>();
                this.Value = item;
                this.Id = id;
                this.Number = number;
            }
            /// <summary>
            /// Takes the next id from the shared counter: starting from zero, the first call yields
            /// -1, the next -2, so these ids stay below zero and apart from positive ones.
            /// </summary>
            public ReferenceItem(T item, int number)
            {
                this.parameters = new Dictionary<string, object>();
                this.Value = item;
                this.Id = --newObjID;
                this.Number = number;
            }
            public IEnumerable<string> Parameters { get { return parameters.Keys; } }
            public object this[string parameter]
            {
                get
                {
                    // A parameter that was never set reads as null instead of throwing.
                    object val;
                    parameters.TryGetValue(parameter, out val);
                    return val;
                }
                set
                {
                    parameters[parameter] = value;
                }
            }
            public static int GetId(ReferenceItem item) { return item.Id; }
            public static int GetNumber(ReferenceItem item) { return item.Number; }
            public static T GetItem(ReferenceItem item) { return item.Value; }
            public override bool Equals(object obj)
            {
                if (object.ReferenceEquals(this, obj))
                    return true;
                // Two distinct objects are equal only when both ids are positive and match, so
                // entries with negative ids are equal only to themselves.
                if (this.Id > 0 && ((ReferenceItem)obj).Id > 0 && this.Id == ((ReferenceItem)obj).Id)
                    return true;
                return false;
            }
            public override int GetHashCode()
            {
                return Id;
            }
            #region IComparable<ReferenceItem> Members

            public int CompareTo(ReferenceItem other)
            {
                return Number.CompareTo(other.Number);
            }

            #endregion
        }
        /// <summary>
        /// Maps each entry's Id to its index in items; every change to items must be followed by
        /// ReindexFrom or a direct update here, or GetById, IndexOfId and Contains give stale
        /// positions.
        /// </summary>
        readonly Dictionary<int, int> idMapping = new Dictionary<int, int>();
        readonly List<ReferenceItem> items;
        /// <summary>
        /// Entries taken out of the list, kept until ClearRemovedItems; Eliminate does not add to
        /// it.
        /// </summary>
        readonly List<ReferenceItem> removedItems;
        List<string> parameters;
        Dictionary<string, object> parametersDefaultValues;
        /// <summary>
        /// Static in a generic class, so one counter is shared by all ReferenceSet instances with
        /// the same T.
        /// </summary>
        static int newObjID;
        public ReferenceSet() 
        {
            this.items = new List<ReferenceItem>();
            this.removedItems = new List<ReferenceItem>();
            parameters = new List<string>();
            parametersDefaultValues = new Dictionary<string, object>();
        }
        public IEnumerable<T> Items { get { return Algorithms.Convert(items, ReferenceItem.GetItem); } }
        public IEnumerable<T> RemovedValues { get { return Algorithms.Convert(removedItems, ReferenceItem.GetItem); } }
        public IEnumerable<ReferenceItem> RemovedItems { get { return removedItems; } }
        public void ClearRemovedItems() { removedItems.Clear(); }
        /// <summary>
        /// Defaults reach only entries inserted or assigned afterwards; entries already in the list
        /// keep their parameters unchanged.
        /// </summary>
        public void AddParameter<TParam>(string parameter)
        {
            parameters.Add(parameter);
            parametersDefaultValues[parameter] = default(TParam);
        }

        public void AddParameter<TParam>(string parameter, TParam defaultValue)
        {
            parameters.Add(parameter);
            parametersDefaultValues[parameter] = defaultValue;
        }

        #region IList<ReferenceItem> Members

        public ReferenceItem FindReference(Predicate<ReferenceItem> p)
        {
            return items.Find(p);
        }
        public void Add(ReferenceItem item)
        {
            Insert(Count, item);
        }

        public void Clear()
        {
            removedItems.AddRange(items);
            items.Clear();
            idMapping.Clear();
        }

        public bool Contains(ReferenceItem item)
        {
            // Tests by id through the index rather than by Equals, so a different object with the
            // same negative id also counts, unlike IndexOf.
            return idMapping.ContainsKey(item.Id);
        }

        public void CopyTo(ReferenceItem[] array, int arrayIndex)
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

        public bool Remove(ReferenceItem item)
        {
            int index = IndexOfId(item.Id);
            if (index >= 0)
            {
                RemoveAt(index);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Like Remove, but the entry is not put on the removed list, so Insert cannot revive it
        /// and RemovedItems does not report it.
        /// </summary>
        public bool Eliminate(ReferenceItem item)
        {
            int index = IndexOfId(item.Id);
            if (index >= 0)
            {
                idMapping.Remove(item.Id);
                items.RemoveAt(index);
                ReindexFrom(index);
                return true;
            }
            return false;
        }
        public IEnumerator<ReferenceItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion
        /// <summary>
        /// Returns one more than the highest Number, or 1 when the list is empty or every number is
        /// below 1: numbers 3 and 7 give 8.
        /// </summary>
        public int GetNewNumber()
        {
            int max = 1;
            foreach (ReferenceItem item in items)
            {
                if (item.Number >= max)
                    max = item.Number + 1;
            }
            return max;
        }
        static ReferenceItem Find(IEnumerable<ReferenceItem> seq, T item)
        {
            foreach (ReferenceItem i in seq)
            {
                if (i.Value.Equals(item))
                    return i;
            }
            return null;
        }
        #region IList<ReferenceItem> Members

        public int IndexOf(ReferenceItem item)
        {
            return items.IndexOf(item);
        }
        public int IndexOf(Predicate<ReferenceItem> predicate)
        {
            for (int i = 0; i < Count; ++i)
            {
                if (predicate(items[i]))
                    return i;
            }
            return -1;
        }
        public void Add(T item)
        {
            Insert(Count, item);
        }
        public void Insert(int index, T item)
        {
            // A removed entry with an equal value is revived with its old id and number instead of
            // getting a new entry.
            ReferenceItem nit = Find(removedItems, item);
            if (nit == null)
                nit = new ReferenceItem(item, --newObjID, GetNewNumber());
            Insert(index, nit);
        }
        public void Change(int index, T item)
        {
            // The new entry replaces the old one through the indexer: the old one goes to the
            // removed list, the new one gets the defaults and the id index follows.
            this[index] = new ReferenceItem(item, --newObjID, GetNewNumber());
        }
        public void Insert(int index, ReferenceItem item)
        {
            // items.Contains uses Equals, so an entry matching by reference or by positive id is
            // replaced at its current position, the index argument is ignored and its parameters
            // are not reset.
            if (!items.Contains(item))
            {
                items.Insert(index, item);
                // Entries after the insertion point moved up by one, so their positions in the id
                // map are rewritten.
                ReindexFrom(index);
                // Overwrites any earlier parameter values, including those of a revived entry.
                foreach (string param in parameters)
                    item[param] = parametersDefaultValues[param];
                removedItems.Remove(item);
            }
            else
            {
                int r;
                r = IndexOf(item);
                if (r >= 0 && r < items.Count)
                {
                    
                    items[r] = item;
                }
            }
        }
        public bool IsRemoved(ReferenceItem item)
        {
            return removedItems.Contains(item);
        }
        public void RemoveAt(int index)
        {
            // Recorded before the list shifts, since afterwards items[index] is the next entry.
            removedItems.Add(items[index]);
            idMapping.Remove(items[index].Id);
            items.RemoveAt(index);
            ReindexFrom(index);
        }
        /// <summary>
        /// Rebuilds the id index after entries were given new ids (a saved spot gets its database id).
        /// </summary>
        public void ReindexIds()
        {
            // Clearing first drops keys for ids that entries no longer carry; ReindexFrom alone
            // would only add the new ones.
            idMapping.Clear();
            ReindexFrom(0);
        }
        void ReindexFrom(int index)
        {
            for (int i = index; i < items.Count; ++i)
                idMapping[items[i].Id] = i;
        }

        public ReferenceItem this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                // Assigning an entry equal to the current one, the same object or one with the
                // same positive id, does nothing, so the stored object stays in place.
                if (!this[index].Equals(value))
                {
                    removedItems.Add(items[index]);
                    foreach (string param in parameters)
                        value[param] = parametersDefaultValues[param];
                    removedItems.Remove(value);
                    idMapping.Remove(items[index].Id);
                    items[index] = value;
                    idMapping[value.Id] = index;
                }
            }
        }
        /// <summary>
        /// Returns null for an id not in the list.
        /// </summary>
        public ReferenceItem GetById(int id)
        {
            int index;
            if (idMapping.TryGetValue(id, out index))
                return items[index];
            return null;
        }
        public int IndexOfId(int id)
        {
            int index;
            if (idMapping.TryGetValue(id, out index))
                return index;
            return -1;
        }
        #endregion
    }
}
