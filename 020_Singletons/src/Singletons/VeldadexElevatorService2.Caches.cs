using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

namespace Singletons
{
    // The lookups the VELDADEX 1K service keeps for its workers (AccessProfileSync, AccessProfileSync.Persons,
    // CardBadgeHandler, ElevatorLogReview, Veldadex1KClient).
    public partial class VeldadexElevatorService2
    {
        /// <summary>Integriti lift floor id to the floor number in the lift system.</summary>
        public ConcurrentDictionary<long, int> FloorMappings { get; set; } = new ConcurrentDictionary<long, int>();

        /// <summary>Floor numbers a person may ask for.</summary>
        public HashSet<int> AllowedFloors { get; set; } = new HashSet<int>();

        /// <summary>Session start entries by action id, for the close entries that refer to them.</summary>
        public ConcurrentDictionary<int, SessionOpenLogEntry> RecentSessionStartEvents { get; set; } = new ConcurrentDictionary<int, SessionOpenLogEntry>();

        /// <summary>Per access right: the usage-filter group, the scheduled unlock group and the scheduled lock group.</summary>
        internal ConcurrentDictionary<long, int> accessRightUsageFilteredCacheMap = new ConcurrentDictionary<long, int>();
        internal ConcurrentDictionary<long, int> accessRightUnlockScheduledCacheMap = new ConcurrentDictionary<long, int>();
        internal ConcurrentDictionary<long, int> accessRightLockedScheduledCacheMap = new ConcurrentDictionary<long, int>();

        internal LiftObjectCache Cache { get; } = new LiftObjectCache();

        internal VirtualCardCodecRegistry CardCodecRegistry { get; } = new VirtualCardCodecRegistry();

        internal class LiftObjectCache
        {
            /// <summary>An object's id to the ids of the objects that use it.</summary>
            public Dictionary<long, HashSet<long>> Parents { get; } = new Dictionary<long, HashSet<long>>();
        }

        /// <summary>The lift cars (by GID) whose readers send virtual card reads through a codec of their own.</summary>
        internal class VirtualCardCodecRegistry
        {
            private readonly ConcurrentDictionary<Guid, IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec> codecs = new ConcurrentDictionary<Guid, IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec>();

            public void Register(Guid liftCar, IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec codec) => codecs[liftCar] = codec;

            public bool HasVirtualCardCodecDefined(Guid liftCar) => codecs.ContainsKey(liftCar);
        }
    }
}
