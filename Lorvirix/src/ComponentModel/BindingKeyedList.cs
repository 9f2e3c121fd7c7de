using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// ListChanged対応KeyedCollection
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TItem"></typeparam>
    public abstract class BindingKeyedList<TKey, TItem> : KeyedCollection<TKey, TItem>, IBindingList
    {
        /// <summary>
        /// Raised after every insert, remove, set and clear below, so bound controls see each
        /// change made through the collection.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// 編集可否を取得します。
        /// </summary>
        public bool AllowEdit => false;

        public bool AllowNew => false;

        /// <summary>
        /// Removal is allowed but adding through the binding list is not; AddNew throws, so new
        /// items must go through Add.
        /// </summary>
        public bool AllowRemove => true;

        /// <summary>
        /// ソート済みか否かを取得します。
        /// </summary>
        public bool IsSorted => false;

        ListSortDirection IBindingList.SortDirection => throw new NotSupportedException();

        PropertyDescriptor IBindingList.SortProperty => throw new NotSupportedException();

        public bool SupportsChangeNotification => true;

        public bool SupportsSearching => false;

        public bool SupportsSorting => false;

        /// <summary>
        /// Indexing is ignored rather than refused, so a caller that asks for an index still works
        /// without searching support.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor propertyDescriptor)
        {
        }

        object IBindingList.AddNew() => throw new NotSupportedException();

        void IBindingList.ApplySort(PropertyDescriptor propertyDescriptor, ListSortDirection direction) => throw new NotSupportedException();

        int IBindingList.Find(PropertyDescriptor propertyDescriptor, object value) => throw new NotSupportedException();

        void IBindingList.RemoveIndex(PropertyDescriptor propertyDescriptor)
        {
        }

        void IBindingList.RemoveSort() => throw new NotSupportedException();

        protected override void ClearItems()
        {
            base.ClearItems();
            // Clear reports a single Reset with index -1 instead of one deletion per item.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void InsertItem(int index, TItem item)
        {
            base.InsertItem(index, item);
            // Raised after the base insert, so the key is already registered and the item is at
            // the index reported.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            // The index refers to the position the item held before it was removed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void SetItem(int index, TItem item)
        {
            base.SetItem(index, item);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        protected virtual void OnListChanged(ListChangedEventArgs e) => ListChanged?.Invoke(this, e);
    }
}
