/*
 * Holds records twice: in a SortedSet for ordered iteration and in a Dictionary keyed by item type
 * and index for lookup. SyncRoot is a shared lock object. Nothing here ties the two collections
 * together, so whoever adds or removes a record has to update both.
 */
namespace Emulator
{
    using System;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.Logging;
    using IXLAVO.Util;
    using System.Collections.Concurrent;
    internal sealed class PacketRegistry
    {
        public SortedSet<SortedEntityRecord> Entries = new SortedSet<SortedEntityRecord>();

        public Dictionary<PacketKey, SortedEntityRecord> Packets = new Dictionary<PacketKey, SortedEntityRecord>(new PacketKeyComparer());

        public object SyncRoot = new object();

        public sealed class PacketKey
        {
            public PacketKey(byte itemType, uint index)
            {
                ItemType = itemType;
                Index = index;
            }

            public byte ItemType { get; set; }
            public uint Index { get; set; }
        }

        public sealed class PacketKeyComparer : IEqualityComparer<PacketKey>
        {
            public bool Equals(PacketKey x, PacketKey y)
            {
                return x.ItemType == y.ItemType && x.Index == y.Index;
            }

            public int GetHashCode(PacketKey obj)
            {
                uint hCode = obj.ItemType;
                // The item type goes in the top byte and the index below it; for example, type 2
                // with index 5 gives 0x02000005. Indexes wider than 24 bits share bits with the
                // type, which only affects hash spread, since Equals compares both fields.
                return (int)obj.Index | ((int)hCode << 24);
            }
        }
    }
}
