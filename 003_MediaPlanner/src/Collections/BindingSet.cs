using System.Collections.Generic;
using System.ComponentModel;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Collections
{
    /// <summary>
    /// A bindable list over a <see cref="ReferenceSet{T}"/>: the grid edits the list, and the set
    /// keeps the items in the same order and remembers the removed ones, so that saving can delete
    /// them.
    /// </summary>
    public class BindingSet<T> : BindingList<T>
    {
        private readonly ReferenceSet<T> referenceSet = new ReferenceSet<T>();

        public BindingSet(IEnumerable<T> items)
        {
            foreach (T item in items)
                Add(item);
            referenceSet.ClearRemovedItems();
        }

        public ReferenceSet<T> ReferenceSet
        {
            get { return referenceSet; }
        }

        protected override void InsertItem(int index, T item)
        {
            referenceSet.Insert(index, item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            referenceSet.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            referenceSet.RemoveAt(index);
            referenceSet.Insert(index, item);
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            referenceSet.Clear();
            base.ClearItems();
        }
    }
}
