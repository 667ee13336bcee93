/*
 * Keeps a keyed list of navigation tree items alongside an index from each parent key to the items
 * filed under it, so children can be fetched by parent. The list-building constructor and every
 * insert or replace fill the index. Removal and clear keep it in step, and ResetLookup refreshes
 * it when an item's parent has changed. GetChildren reads that index without walking the list.
 */
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Util;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace App.Schematics
{
    public class NavigationTreeLookup : LookupBindingList<NavigationTreeKey, NavigationTreeItem>
    {
        // maintain a local collection of the parent keys and their child items so that when
        // navigation tree nodes are moved between parent keys, they are also
        // moved within this collection
        private readonly ConcurrentDictionary<NavigationTreeKey, ConcurrentDictionary<NavigationTreeKey, NavigationTreeItem>> rootKeyCollection = new ConcurrentDictionary<NavigationTreeKey, ConcurrentDictionary<NavigationTreeKey, NavigationTreeItem>>();

        public NavigationTreeLookup() : base(item => item.Key)
        {
        }

        public NavigationTreeLookup(IList<NavigationTreeItem> val) 
            : base(item => item.Key, val)
        {
            // Groups the initial items by parent. A duplicate item key within one parent group
            // makes ToDictionary throw.
            this.rootKeyCollection = new ConcurrentDictionary<NavigationTreeKey, ConcurrentDictionary<NavigationTreeKey, NavigationTreeItem>>(val.GroupBy(item => item.ParentKey).ToDictionary(
                (g) => g.Key, 
                (g) => new ConcurrentDictionary<NavigationTreeKey, NavigationTreeItem>(g.ToDictionary(item => item.Key))));
        }

        public IEnumerable<NavigationTreeItem> GetChildren(NavigationTreeKey key)
        {
            this.rootKeyCollection.TryGetValue(key, out var collection);
            // Returns null, not an empty sequence, when no item has been filed under this key.
            return collection?.Values;
        }

        public override bool ResetLookup(NavigationTreeKey oldKey, NavigationTreeItem val)
        {
            // An item missing from the bucket of its current parent is treated as moved. For
            // example, an item filed under A whose ParentKey is now B is found missing from B's
            // bucket.
            if (!this.rootKeyCollection.TryGetValue(val.ParentKey, out var collection) || !collection.ContainsKey(val.Key))
            {
                // item has been detected to be "moved" so remove it from its old location and add it under its new parent
                foreach (var item in this.rootKeyCollection.Values)
                {
                    // The old parent is not known here, so every bucket is searched for the item's
                    // key.
                    item.TryRemove(val.Key, out _);
                }
                this.UpdateRootTree(val);
            }
            return base.ResetLookup(oldKey, val);
        }

        protected override void InsertItem(int index, NavigationTreeItem val)
        {
            this.UpdateRootTree(val);
            base.InsertItem(index, val);
        }

        protected override void SetItem(int index, NavigationTreeItem val)
        {
            this.UpdateRootTree(val);
            base.SetItem(index, val);
        }

        private void UpdateRootTree(NavigationTreeItem val)
        {

            if (!this.rootKeyCollection.TryGetValue(val.ParentKey, out var rootTree))
            {
                // Creates the bucket the first time a parent key is seen.
                this.rootKeyCollection[val.ParentKey] = rootTree = new ConcurrentDictionary<NavigationTreeKey, NavigationTreeItem>();
            }
            // Indexer assignment replaces any item already filed under the same key rather than
            // throwing.
            rootTree[val.Key] = val;
        }

        protected override void RemoveItem(int index)
        {
            var val = this[index];
            // Drops the bucket of the removed item's own children, so GetChildren on its key
            // returns null afterwards.
            this.rootKeyCollection.TryRemove(val.Key, out _);
            
            if(this.rootKeyCollection.TryGetValue(val.ParentKey, out var rootTree))
            {
                rootTree.TryRemove(val.Key, out _);
            }
            
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            this.rootKeyCollection.Clear();
            base.ClearItems();
        }
    }
}
