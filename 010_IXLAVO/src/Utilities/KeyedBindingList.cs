/*
 * A BindingList that keeps a key-to-item dictionary beside its list so that lookups by key need no
 * scan. The overrides of InsertItem, SetItem, RemoveItem and ClearItems update the dictionary
 * before the base list changes. Keys are computed by keySelector at each change, so an item whose
 * key changes later stays filed under its old key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Utilities
{
    public class KeyedBindingList<TKey, TValue> : BindingList<TValue>
    {
        public KeyedBindingList(Func<TValue, TKey> keySelector)
        {
            _keySelector = keySelector;
        }

        public KeyedBindingList(Func<TValue, TKey> keySelector, IList<TValue> data) : base(data)
        {
            _keySelector = keySelector;

            // ToDictionary throws ArgumentException if two items in data share a key. This
            // replaces the empty dictionary made by the field initializer.
            _keyToItemDictionary = new ConcurrentDictionary<TKey, TValue>(
                data.ToDictionary(GetKeyForItem)
            );
        }

        public TValue GetByKey(TKey key)
        {
            // A missing key gives default(TValue).
            _keyToItemDictionary.TryGetValue(key, out var ret);
            return ret;
        }

        /// <summary>
        /// Changes only the dictionary, never the list. Equal old and new keys return false and
        /// leave the dictionary unchanged.
        /// </summary>
        public virtual bool ReplaceByKey(TKey oldKey, TValue newItem)
        {
            var newKey = _keySelector(newItem);
            if (newKey.Equals(oldKey))
                return false;

            _keyToItemDictionary.TryRemove(oldKey, out var notused);
            _keyToItemDictionary[newKey] = newItem;

            return true;
        }

        protected override void InsertItem(int index, TValue item)
        {
            // The result of TryAdd is ignored. On a duplicate key the dictionary keeps the first
            // item, while the list still receives the new one.
            var ret = _keyToItemDictionary.TryAdd(_keySelector(item), item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, TValue item)
        {
            // Read before base replacement, while the index still refers to the old item.
            var oldItem = this[index];
            _keyToItemDictionary.TryRemove(_keySelector(oldItem), out var notused);
            // Assigning through the indexer overwrites any other item already filed under the new
            // key.
            _keyToItemDictionary[_keySelector(item)] = item;

            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            var oldItem = this[index];
            // Removes by the removed item's key, so the mapping goes even if another list item has
            // the same key.
            _keyToItemDictionary.TryRemove(_keySelector(oldItem), out var notused);

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            _keyToItemDictionary.Clear();

            base.ClearItems();
        }

        private TKey GetKeyForItem(TValue item)
        {
            return _keySelector(item);
        }

        private readonly Func<TValue, TKey> _keySelector;
        private readonly ConcurrentDictionary<TKey, TValue> _keyToItemDictionary = new ConcurrentDictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            get { return GetByKey(key); }
        }
    }
}
