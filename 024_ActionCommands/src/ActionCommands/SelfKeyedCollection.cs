/*
 * A KeyedCollection whose key is the item itself, giving ordered storage with lookup by value.
 */
using System.Collections.ObjectModel;
using IXLAVO.Integriti.DbObjects;

namespace ActionCommands
{
    public class SelfKeyedCollection<T>
        : KeyedCollection<T, T>
    {
        protected override T GetKeyForItem(T item)
        {
            return item;
        }
    }
}
