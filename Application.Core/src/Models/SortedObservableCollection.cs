/*
 * Keeps an observable list in the same order as a sorted dictionary of keys to values. Changes
 * should go through the key-based members here. They update the dictionary first, then the base
 * list at the matching position, then report that position through DeviceAdded or DeviceRemoved.
 * Enumerating through IEnumerable walks the dictionary values in key order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Application.Core.Models
{
    public class SortedObservableCollection<TKey, TValue> : ObservableCollection<TValue>, IEnumerable, IEnumerable<TValue>
        where TKey : IComparable
    {
        protected SortedDictionary<TKey, TValue> SortedItems = new SortedDictionary<TKey, TValue>() { };

        public TValue this[TKey key]
        {
            get => SortedItems[key];
            // A missing key throws KeyNotFoundException before anything changes, so this setter
            // cannot add entries.
            set
            {
                // Finds the slot by the value the key holds before it is replaced.
                var index = Items.IndexOf(SortedItems[key]);
                SortedItems[key] = value;
                base.SetItem(index, value);
            }
        }

        public void Add(TKey key, TValue value)
        {
            // Throws ArgumentException on a duplicate key before the list changes. The insert
            // position is the value's place in key order: with keys 1 and 5 present, adding key 3
            // gives index 1.
            SortedItems.Add(key, value);

            var index = this.Values.ToList().IndexOf(value);

            base.InsertItem(index, value);

            DeviceAdded?.Invoke(index);
        }

        public new void Clear()
        {
            SortedItems.Clear();
            base.Clear();
        }

        public ICollection<TKey> Keys => SortedItems.Keys;

        public ICollection<TValue> Values => SortedItems.Values;

        public bool ContainsKey(TKey key)
        {
            return SortedItems.ContainsKey(key);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return SortedItems.Values.GetEnumerator();
        }

        IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator()
        {
            return SortedItems.Values.GetEnumerator();
        }

        public void Remove(TKey key)
        {
            // A missing key is ignored and raises no event.
            if (!this.ContainsKey(key)) return;

            var item = SortedItems[key];
            // The index is taken before removal, while the value is still in the sorted values.
            int index = this.Values.ToList().IndexOf(item);

            SortedItems.Remove(key);
            base.RemoveItem(index);

            DeviceRemoved?.Invoke(index);
        }

        public TValue Get(TKey key)
        {
            return SortedItems[key];
        }

        public Action<int> DeviceAdded;
        public Action<int> DeviceRemoved;
        public Action<int> DeviceEdited;
    }
}
