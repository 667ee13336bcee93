using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Linq;

namespace IXLAVO.Util
{
    /// <summary>
    /// A BindingList that also keeps a key-to-item dictionary, kept in step by the overridden
    /// insert, set, remove and clear hooks.
    /// </summary>
    public class LookupBindingList<TKey, TVal> : BindingList<TVal>
    {
        private readonly ConcurrentDictionary<TKey, TVal> _lookupCache = new ConcurrentDictionary<TKey, TVal>();
        private readonly Func<TVal, TKey> _keyFunc;

        public LookupBindingList(Func<TVal, TKey> keyFunc) : base()
        {
            this._keyFunc = keyFunc;
        }
        public LookupBindingList(Func<TVal, TKey> keyFunc, IList<TVal> sourceList) : base(sourceList)
        {
            this._keyFunc = keyFunc;
            // ToDictionary throws ArgumentException on duplicate keys, so the source list must
            // have unique keys.
            this._lookupCache = new ConcurrentDictionary<TKey, TVal>(sourceList.ToDictionary(a => this._keyFunc(a)));
        }

        public TVal GetValue(TKey key)
        {
            TVal item;
            var success = _lookupCache.TryGetValue(key, out item);
            // Returns default(TVal) for an unknown key, so null and a missing key look the same
            // for reference types.
            return item;
        }

        public TVal this[TKey key]
        {
            get { return GetValue(key); }
        }

        // Call this method if your keyFunc value could potentially have changed
        // e.g. this may occur when you have a lookable "Description" field reflective of the unique "Name" field
        public virtual bool ResetLookup(TKey oldKey, TVal val)
        {
            // We need to check for changed lookup first
            TKey newKey = _keyFunc(val);
            // Throws NullReferenceException if the new key is null.
            if (newKey.Equals(oldKey)) { return false; /*hasn't been changed*/ }

            TVal retrievedVal;
            var success = _lookupCache.TryRemove(oldKey, out retrievedVal);
            // Overwrites any item already stored under newKey.
            _lookupCache[newKey] = val;
            return true;
        }

        // Call this method every time you call .Add
        protected override void InsertItem(int index, TVal val)
        {
            // TryAdd leaves an existing entry in place, so with duplicate keys the lookup keeps
            // the first item while the list holds both.
            var ok = _lookupCache.TryAdd(_keyFunc(val), val);
            base.InsertItem(index, val);
        }

        // Call this method every time you call .Set
        protected override void SetItem(int index, TVal val)
        {
            // Drops the replaced item's key from the cache before storing the new item.
            TVal retrievedVal;
            _lookupCache.TryRemove(_keyFunc(base[index]), out retrievedVal);
            _lookupCache[_keyFunc(val)] = val;
            base.SetItem(index, val);
        }

        // Call this method every time you call .Remove
        protected override void RemoveItem(int index)
        {
            // Read before base.RemoveItem, since afterwards the index holds a different item.
            var val = this[index];
            TVal retrievedVal;
            // Removes the entry under the item's current key, so after an unreported key change
            // the old entry remains.
            var success = _lookupCache.TryRemove(_keyFunc(val), out retrievedVal);
            base.RemoveItem(index);
        }

        // call this method every time you call .Clear
        protected override void ClearItems()
        {
            _lookupCache.Clear();
            base.ClearItems();
        }
    }
}
