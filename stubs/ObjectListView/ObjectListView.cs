// Stand-in for the outside library JesseJohnston.ObjectListView: a bindable, sortable view of a
// list of objects, whose columns are the properties of the list's item type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace JesseJohnston
{
    public class ObjectListView : BindingList<object>, ITypedList
    {
        private readonly Type itemType;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        public ObjectListView(IList list)
            : base(new List<object>())
        {
            Type listType = list.GetType();
            itemType = listType.IsGenericType ? listType.GetGenericArguments()[0]
                : listType.IsArray ? listType.GetElementType() : typeof(object);
            foreach (object item in list)
                Items.Add(item);
        }

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(itemType);
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return itemType.Name;
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return sortProperty != null; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            List<object> items = new List<object>(Items);
            items.Sort(delegate(object a, object b) {
                int result = Comparer.Default.Compare(property.GetValue(a), property.GetValue(b));
                return direction == ListSortDirection.Ascending ? result : -result;
            });
            Items.Clear();
            foreach (object item in items)
                Items.Add(item);
            sortProperty = property;
            sortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            sortProperty = null;
        }
    }
}
