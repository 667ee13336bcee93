/*
 * Keeps a two-way map between short generated keys and real module addresses (parent id plus
 * module designator), and a third map from module database ID to its key. Initialize fills the
 * maps from every module in the database through CacheModule. It then subscribes to messaging so
 * that module creates, deletes and updates keep the maps current, and Dispose removes that
 * subscription. Every dictionary access happens under syncRoot. The lookups throw when nothing is
 * mapped, and Dispose relies on serverConnection, which Initialize sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using Action = System.Action;

namespace Singletons
{
    [Obsolete("address remapping is obsolete in version 4")]
    public class AddressRemapper : IDisposable
    {
        /// <summary>
        /// Maps a generated key to (parent id, module designator); addressToKey is its inverse, and
        /// CacheModule and TryRefreshKey change both together under syncRoot.
        /// </summary>
        private Dictionary<string, Tuple<long, string>> keyToAddress;

        private Dictionary<Tuple<long, string>, string> addressToKey;
        /// <summary>
        /// Maps a module database ID to its generated key, so GetModuleName and TryRefreshKey can
        /// find a module's entries without its address.
        /// </summary>
        private Dictionary<long, string> moduleKeys;
        /// <summary>
        /// Splits a ModuleId into a prefix (its first character) and a number (the rest) and
        /// rebuilds keys from them.
        /// </summary>
        private static class AddressSequence
        {
            internal static char GetPrefixChar(LANModuleBase module)
            {
                return module.ModuleId[0];
            }

            internal static int GetPrefixNumber(LANModuleBase module)
            {
                // Parses everything after the first character as a decimal int, so a non-numeric
                // tail makes int.Parse throw FormatException.
                return int.Parse(module.ModuleId.Substring(1));
            }

            /// <summary>
            /// For example, ('A', 7) gives "A7" and ('A', 120) gives "A120". Any index above 255
            /// throws, which is what ends the search loop in CacheModule.
            /// </summary>
            internal static string BuildKey(char prefix, int index)
            {
                string value = "{0}{1}";
                // For 100 to 255 the three-digit format gives the same text as the plain one.
                if (index > 99)
                    value = "{0}{1:000}";
                if (index > 255)
                {
                    throw new IndexOutOfRangeException("Index beyond bounds");
                }
                return string.Format(value, prefix, index);
            }
        }
        private DatabaseManager serverConnection;
        /// <summary>
        /// Guards all three dictionaries; Decode reads under it but builds its result after
        /// releasing it.
        /// </summary>
        private object syncRoot = new SyncLock();
        public AddressRemapper()
        {
            keyToAddress = new Dictionary<string, Tuple<long, string>>();
            addressToKey = new Dictionary<Tuple<long, string>, string>();
            moduleKeys = new Dictionary<long, string>();
        }
        /// <summary>
        /// Treats the name as a generated key (parent 0), returns the real address it maps to and
        /// keeps the suffix.
        /// </summary>
        public ModuleAddress LookupByName(string name)
        {
            ModuleAddress address = new ModuleAddress(0L, name);
            return Decode(address);
        }
        /// <summary>
        /// Reverse of LookupByName: returns the generated key for a real address, throwing if that
        /// address was never cached.
        /// </summary>
        public string NameOf(ModuleAddress address)
        {
            return Encode(address).FullDesignator;
        }
        public string GetModuleName(LANModuleBase module)
        {
            lock (syncRoot)
            {
                // The indexer throws KeyNotFoundException if the module was never cached or has
                // since been removed.
                return moduleKeys[module.ID];
            }
        }
        public string GetModuleName(ModuleEntity entity)
        {
            // ParentId.Value throws if the entity has no parent.
            ModuleAddress address = new ModuleAddress(entity.ParentId.Value, entity.ModuleId);
            return Encode(address).FullDesignator;
        }
        /// <summary>
        /// Finds the key by (ParentId, FullDesignator) and returns it as an address with parent 0,
        /// carrying over the original Suffix.
        /// </summary>
        private ModuleAddress Encode(ModuleAddress address)
        {
            Tuple<long, string> key = Tuple.Create<long, string>(address.ParentId, address.FullDesignator);
            lock (syncRoot)
            {
                if (!addressToKey.ContainsKey(key))
                {
                    throw new InvalidOperationException("Address encoding is not available");
                }
                return new ModuleAddress(0L, addressToKey[key], address.Suffix);
            }
        }
        private ModuleAddress Decode(ModuleAddress address)
        {
            string key = address.FullDesignator;
            Tuple<long, string> tuple;
            lock (syncRoot)
            {
                if (!keyToAddress.ContainsKey(key))
                {
                    throw new InvalidOperationException("Address encoding is not available");
                }
                tuple = keyToAddress[key];
            }
            return new ModuleAddress(tuple.Item1, tuple.Item2, address.Suffix);
        }
        public void CacheModule(LANModuleBase module)
        {
            // Same tuple shape that Encode builds, so a cached module can later be found by its
            // parent and designator.
            Tuple<long, string> address = Tuple.Create<long, string>(module.ParentId.Value, module.ModuleId);
            // The lock covers the check, the key search and the writes.
            lock (syncRoot)
            {
                // An address that already has a key is rejected rather than given a second one.
                if (addressToKey.ContainsKey(address))
                {
                    throw new InvalidOperationException($"1098-Module-Address-Error");
                }
                char prefix = AddressSequence.GetPrefixChar(module);
                int index = AddressSequence.GetPrefixNumber(module);
                string key;
                // Starts from the module's own number and tries successive numbers until a key is
                // free. For example, ModuleId "C12" with "C12" already taken yields "C13". Past
                // 255, BuildKey throws and nothing is written.
                do
                {
                    key = AddressSequence.BuildKey(prefix, index++);
                }
                while (keyToAddress.ContainsKey(key));
                // The three writes come after every check, so a throw above leaves the maps
                // unchanged.
                keyToAddress[key] = address;
                addressToKey[address] = key;
                moduleKeys[module.ID] = key;
            }
        }
        /// <summary>
        /// Removes a module's key from all three maps and returns false if that module ID is not
        /// cached.
        /// </summary>
        public bool TryRefreshKey(long moduleId)
        {
            lock (syncRoot)
            {
                if (!moduleKeys.ContainsKey(moduleId))
                {
                    return false;
                }
                // This must run before the key leaves keyToAddress, because it finds the address
                // through that key.
                bool removedAddress = addressToKey.Remove(keyToAddress[moduleKeys[moduleId]]);
                bool removedKey = keyToAddress.Remove(moduleKeys[moduleId]);
                bool removedModule = moduleKeys.Remove(moduleId);
            }
            return true;
        }
        public void Initialize(DatabaseManager databaseManager)
        {
            serverConnection = databaseManager;
            using (ISession session = databaseManager.GetSession())
            {
                foreach (LANModuleBase module in session.CreateQuery<LANModuleBase>().ToList())
                {
                    CacheModule(module);
                }
            }
            // The handler is attached only after the initial load has filled the maps.
            serverConnection.MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Only data-change messages about LANModuleBase with at least one identity are
            // handled; all others are ignored.
            DataChangedMessage message = e.Message as DataChangedMessage;
            if (message != null && typeof(LANModuleBase) == message.EntityType)
            {
                if (message.Identities != null && message.Identities.Count > 0)
                {
                    switch (message.ChangeType)
                    {
                        case ChangeType.Create:
                            ((Action)delegate
                            {
                                using (ISession session = serverConnection.GetSession())
                                {
                                    foreach (object key in message.Identities)
                                    {
                                        // Each identity is unboxed straight to long, so any other
                                        // boxed type throws InvalidCastException.
                                        long id = (long)key;
                                        LANModuleBase module = session.GetObject<LANModuleBase>(id);
                                        CacheModule(module);
                                    }
                                }
                            })();
                            break;
                        case ChangeType.Deleted:
                            ((Action)delegate
                            {
                                foreach (object key in message.Identities)
                                {
                                    long id = (long)key;
                                    // An unknown ID just returns false and the loop moves on.
                                    bool removed2 = TryRefreshKey(id);
                                }
                            })();
                            break;
                        case ChangeType.Update:
                            ((Action)delegate
                            {
                                using (ISession session = serverConnection.GetSession())
                                {
                                    foreach (object key in message.Identities)
                                    {
                                        long id = (long)key;
                                        LANModuleBase module = session.GetObject<LANModuleBase>(id);
                                        // The old entries are dropped first so that CacheModule
                                        // does not reject the module's address as a duplicate.
                                        bool removed = TryRefreshKey(id);
                                        CacheModule(module);
                                    }
                                }
                            })();
                            break;
                    }
                }
            }
        }
        public void Dispose()
        {
            // Detaches the handler added in Initialize.
            serverConnection.MessagingServices.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }
    }
}
