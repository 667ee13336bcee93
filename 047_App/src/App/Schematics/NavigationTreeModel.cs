/*
 * Keeps the flat list of navigation tree items in a NavigationTreeLookup and changes it in place
 * so that bound views can follow. Inserts update an existing entry with the same key or append a
 * new one. Removals drop the first item whose key matches a predicate. A cleanup step drops the
 * unassigned non-hardware item once any non-hardware root is present, and identifiers of visible
 * items can be collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.DbObjects.Messages;

namespace App.Schematics
{
    public class NavigationTreeModel
    {
        #region Fields

        private NavigationTreeLookup treeItems;

        #endregion

        #region Properties

        public NavigationTreeLookup TreeItems { get => treeItems; private set => treeItems = value; }

        #endregion

        #region .Ctors

        internal NavigationTreeModel(IList<NavigationTreeItem> items)
        {
            TreeItems = new NavigationTreeLookup(items);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does a linear scan by key. On a match it copies the fields into the existing object and
        /// calls ResetItem for that index; with no match it appends the item to the end.
        /// </summary>
        internal void UpsertItem(NavigationTreeItem item)
        { 
            for (int i = 0; i < TreeItems.Count; i++)
            {
                if (TreeItems[i].Key.Equals(item.Key))
                {
                    // copy the updates through
                    // its important we don't just replace the reference with a new object
                    // as we're using the ObservableCollection for the BindingList
                    // and so will not be aware of the change
                    TreeItems[i].Assign(item);
                    TreeItems.ResetItem(i);
                    return;
                }
            }

            TreeItems.Add(item);
        }

        internal void RemoveNonHardwareRootItems()
        {
            // if the tree has any non hardware root items
            // then remove the unassigned non hardware item
            bool remove = false;

            // Looks up a root entry for each non-hardware item type, keyed with ID 0; a null from
            // the key indexer means that type has none.
            foreach (var foo in Enum.GetValues(typeof(NavigationTreeKey.NavigationItemType)).OfType<NavigationTreeKey.NavigationItemType>().Where(bar => !NavigationTreeKey.IsHardwareNode(bar)))
            {
                if (TreeItems[new NavigationTreeKey(foo, 0L)] != null)
                {
                    remove = true; break;
                }
            }

            if (!remove)
                return;

            // Only the first non-hardware item with ID 0 is removed, found by a front-to-back
            // scan.
            RemoveFirstMatch(biz => !NavigationTreeKey.IsHardwareNode(biz.Type) && biz.ID == 0);
        }

        internal void RemoveItem(NavigationTreeKey key)
        { RemoveFirstMatch(foo => foo.Equals(key)); }

        internal void RemoveFirstMatch(Predicate<NavigationTreeKey> match)
        {
            // Holds at most one index, because the loop breaks on the first match. The sort and
            // reverse loop then remove that single entry, and nothing is removed when no key
            // matches.
            List<int> indexes = new List<int>();
            for (int i = 0; i < TreeItems.Count; i++)
            {
                if (match(TreeItems[i].Key))
                {
                    indexes.Add(i);
                    // assume that there can only be one item so exit loop
                    break;
                }
            }

            indexes.Sort();
            for (int i = indexes.Count - 1; i >= 0; i--)
                TreeItems.RemoveAt(indexes[i]);
        }

        internal NavigationTreeItem GetItem(NavigationTreeKey key)
        { return TreeItems[key]; }

        internal void RemoveItem(NavigationTreeItem item)
        { RemoveItem(item.Key); }

        internal List<IXLAVO.ORM.TypedIdentifier> GetItemIdentifiers()
        {
            var rtn = new List<IXLAVO.ORM.TypedIdentifier>();
            // Only visible items contribute, kept in list order.
            foreach (var foo in TreeItems.Where(bar => bar.Visible))
            {
                var hardwareItem = foo as HardwareTreeItem;
                // Third-party controllers are reported as a ThirdPartyController identifier built
                // from their hardware ID cast to int, in place of the item's own ItemID.
                if (hardwareItem != null && hardwareItem.Value.ID.Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.ThirdPartyController)
                    rtn.Add(new IXLAVO.ORM.TypedIdentifier(typeof(ThirdPartyController), (int)hardwareItem.Value.ID.ID));
                else
                    rtn.Add(foo.ItemID);
            }
            return rtn.ToList();
        }

        #endregion
    }
}
