/*
 * Holds a named action item whose list of click details tells the item about each change to it.
 * The item passes itself to a private list wrapper when it is built. Inserts, removals, real
 * replacements and clears on that list each end with a call to the item's abstract RefreshContent.
 * Reads and lookups never trigger a refresh.
 */
using System.Collections.Generic;

namespace MediaPlanner
{
    internal abstract class MouseActionItem
    {
        private readonly DetailList clicks;
        private readonly string name;

        public MouseActionItem(string name)
        {
            this.name = name;
            // The list keeps this item so its edits can call RefreshContent. No refresh happens
            // here because the list starts empty.
            clicks = new DetailList(this);
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Callers edit the live list through IList, and each change they make refreshes this item.
        /// </summary>
        public IList<MouseActionItemDetail> Clicks
        {
            get { return clicks; }
        }

        public abstract bool AllowDoubleClick { get; }

        /// <summary>
        /// Called by the click list once per change, after the change has been applied.
        /// </summary>
        protected abstract void RefreshContent();

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Forwards each call to an inner List and adds a RefreshContent call on the owner after
        /// each mutation that goes through.
        /// </summary>
        private class DetailList : IList<MouseActionItemDetail>
        {
            private readonly MouseActionItem owner;
            private readonly List<MouseActionItemDetail> data = new List<MouseActionItemDetail>();

            public DetailList(MouseActionItem owner)
            {
                this.owner = owner;
            }

            public int IndexOf(MouseActionItemDetail item)
            {
                return data.IndexOf(item);
            }

            public void Insert(int index, MouseActionItemDetail item)
            {
                data.Insert(index, item);
                owner.RefreshContent();
            }

            public void RemoveAt(int index)
            {
                data.RemoveAt(index);
                owner.RefreshContent();
            }

            public MouseActionItemDetail this[int index]
            {
                get { return data[index]; }
                set
                {
                    // Assigning the item already stored at that index (compared with ==) changes
                    // nothing and skips the refresh.
                    if (data[index] == value)
                    {
                        return;
                    }
                    data[index] = value;
                    owner.RefreshContent();
                }
            }

            public void Add(MouseActionItemDetail item)
            {
                // Appends by inserting at Count, so an add refreshes once, through Insert.
                Insert(Count, item);
            }

            public void Clear()
            {
                // Refreshes even when the list was already empty.
                data.Clear();
                owner.RefreshContent();
            }

            public bool Contains(MouseActionItemDetail item)
            {
                return data.Contains(item);
            }

            public void CopyTo(MouseActionItemDetail[] array, int arrayIndex)
            {
                data.CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return data.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool Remove(MouseActionItemDetail item)
            {
                // Only the first matching item is removed. When none matches, the method returns
                // false and no refresh happens.
                int index = IndexOf(item);
                if (index == -1)
                {
                    return false;
                }
                RemoveAt(index);
                return true;
            }

            public IEnumerator<MouseActionItemDetail> GetEnumerator()
            {
                return data.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
