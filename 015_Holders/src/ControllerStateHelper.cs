using System;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using State = IXLAVO.Integriti.DbObjects.Controllers.ControllerState;

namespace Holders
{
    /// <summary>
    /// The controller server's front to 020's ControllerStateCache: states are read from the cache,
    /// and each change is a chain of setters (one per state value, each wrapping the next) queued
    /// on the cache as one job, which applies it to the cached state at once and writes it later.
    /// </summary>
    internal static class ControllerStateHelper
    {
        public static void Initialize(DatabaseManager databaseManager)
        {
            ControllerStateCache.SetSession(databaseManager);
        }

        /// <summary>Starts the cache's writer threads and flush timer.</summary>
        public static void Start()
        {
            ControllerStateCache.Stop();
        }

        public static State GetState(int controllerId)
        {
            return ControllerStateCache.GetController(controllerId);
        }

        public static State GetControllerState(int controllerId)
        {
            return ControllerStateCache.GetController(controllerId);
        }

        public static State CreateState(int controllerId, string name, ControllerStateBase state, bool signalNow, bool forceFlush)
        {
            return ControllerStateCache.UpdateController(controllerId, name, state, signalNow, forceFlush);
        }

        public static State UpdateState(int controllerId, string name, ControllerStateBase state, bool signalNow, bool forceFlush)
        {
            return ControllerStateCache.UpdateController(controllerId, name, state, signalNow, forceFlush);
        }

        public static State GetOrCreateState(int controllerId, string name, ControllerStateBase state, bool signalNow, bool forceFlush)
        {
            return ControllerStateCache.UpdateController(controllerId, name, state, signalNow, forceFlush);
        }

        public static State SetDetail(int controllerId, string name, ControllerStateBase state, bool signalNow, bool forceFlush)
        {
            return ControllerStateCache.UpdateController(controllerId, name, state, signalNow, forceFlush);
        }

        /// <summary>
        /// One link of a state change. The cache keeps one job per kind between writes; all of
        /// this server's chains share one kind, and a later chain is kept together with the earlier
        /// ones (applied after them), so no value of a batch is lost.
        /// </summary>
        public abstract class ControllerStateBase : ControllerStateCache.ControllerJob
        {
            protected ControllerStateBase(ControllerStateBase next)
                : base(ControllerStateCache.JobKind.Reserved24, next)
            {
            }

            protected abstract void Set(State state);

            public override void Apply(State state)
            {
                base.Apply(state);
                Set(state);
            }

            internal override ControllerStateCache.ControllerJob Chain(ControllerStateCache.JobKind kind, ControllerStateCache.ControllerJob job)
            {
                if (kind == JobType)
                {
                    return job == null ? this : new Sequence(job, this);
                }
                return base.Chain(kind, job);
            }

            private sealed class Sequence : ControllerStateCache.ControllerJob
            {
                private readonly ControllerStateCache.ControllerJob earlier;
                private readonly ControllerStateCache.ControllerJob later;

                public Sequence(ControllerStateCache.ControllerJob earlier, ControllerStateCache.ControllerJob later)
                    : base(ControllerStateCache.JobKind.Reserved24, null)
                {
                    this.earlier = earlier;
                    this.later = later;
                }

                public override void Apply(State state)
                {
                    earlier.Apply(state);
                    later.Apply(state);
                }
            }
        }

        /// <summary>A link that sets one value of the state.</summary>
        public abstract class ValueState<T> : ControllerStateBase
        {
            protected readonly T value;

            protected ValueState(T value, ControllerStateBase next) : base(next)
            {
                this.value = value;
            }
        }

        /// <summary>A count that is either replaced or added to.</summary>
        public abstract class CountState<T> : ValueState<T>
        {
            protected readonly bool replace;

            protected CountState(T value, bool replace, ControllerStateBase next) : base(value, next)
            {
                this.replace = replace;
            }
        }

        public sealed class TimestampState : ValueState<DateTime>
        {
            public TimestampState(DateTime value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.LastHeartbeatTimeUtc = value;
        }

        public sealed class ConnectedSinceState : ValueState<DateTime>
        {
            public ConnectedSinceState(DateTime value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.LastConnectTimeUtc = value;
        }

        /// <summary>The server end of the link (its local address).</summary>
        public sealed class TransportState : ValueState<string>
        {
            public TransportState(string value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.LastServerIPAddress = value;
        }

        public sealed class ConnectionTypeState : ValueState<Controller.ConnectionTypes>
        {
            public ConnectionTypeState(Controller.ConnectionTypes value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.CurrentConnectionType = value;
        }

        public sealed class ServerState : ValueState<string>
        {
            public ServerState(string value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.LastServer = new ServerInstance(Guid.Parse(value));
        }

        public sealed class ConnectStatusState : ValueState<IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus>
        {
            public ConnectStatusState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.ConnectionStatus = value;
        }

        /// <summary>The controller end of a serial link (its port).</summary>
        public sealed class SerialPortState : ValueState<string>
        {
            public SerialPortState(string value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.CurrentAddress = value;
        }

        /// <summary>The controller end of the link a new controller first came in on.</summary>
        public sealed class ChannelState : ValueState<string>
        {
            public ChannelState(string value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.CurrentAddress = value;
        }

        public sealed class ModulesState : ValueState<object>
        {
            public ModulesState(object value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.Modules = value?.ToString();
        }

        public sealed class FirmwareState : ValueState<object>
        {
            public FirmwareState(object value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.HardwareVersion = value?.ToString();
        }

        public sealed class UserSyncState : ValueState<long>
        {
            public UserSyncState(long value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.UserSyncCount = value;
        }

        public sealed class UserSyncProgressState : CountState<long>
        {
            public UserSyncProgressState(long value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.UserSyncProgress = replace ? value : state.UserSyncProgress + value;
        }

        public sealed class ReviewSyncState : ValueState<long>
        {
            public ReviewSyncState(long value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.ReviewSyncCount = value;
        }

        public sealed class ReviewSyncProgressState : CountState<long>
        {
            public ReviewSyncProgressState(long value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.ReviewSyncProgress = replace ? value : state.ReviewSyncProgress + value;
        }

        public sealed class ConfigSyncState : ValueState<long>
        {
            public ConfigSyncState(long value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.ConfigSyncCount = value;
        }

        public sealed class ConfigSyncProgressState : CountState<long>
        {
            public ConfigSyncProgressState(long value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.ConfigSyncProgress = replace ? value : state.ConfigSyncProgress + value;
        }

        public sealed class ResetCountState : ValueState<uint>
        {
            public ResetCountState(uint value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.DownloadCount = value;
        }

        /// <summary>The partition the controller was last synchronised for (65535: none yet).</summary>
        public sealed class SyncServerIdState : ValueState<int>
        {
            public SyncServerIdState(int value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.LastGoodPartitionID = value;
        }

        /// <summary>The highest row version generated for the controller; with replace false it only rises.</summary>
        public sealed class RowVersionState : CountState<long>
        {
            public RowVersionState(long value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.HighestModelRowVersion = replace ? value : Math.Max(state.HighestModelRowVersion, value);
        }

        public sealed class UserRowVersionState : CountState<long>
        {
            public UserRowVersionState(long value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.HighestUserModelRowVersion = replace ? value : Math.Max(state.HighestUserModelRowVersion, value);
        }

        public sealed class AurmRowVersionState : CountState<long>
        {
            public AurmRowVersionState(long value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.HighestAurmUserModelRowVersion = replace ? value : Math.Max(state.HighestAurmUserModelRowVersion, value);
        }

        /// <summary>The row version the controller has confirmed.</summary>
        public sealed class RecordedRowVersionState : ValueState<long>
        {
            public RecordedRowVersionState(long value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.HighestModelRowVersionPermanent = value;
        }

        public sealed class RecordedUserRowVersionState : ValueState<long>
        {
            public RecordedUserRowVersionState(long value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.HighestUserModelRowVersionPermanent = value;
        }

        public sealed class RecordedAurmRowVersionState : ValueState<long>
        {
            public RecordedAurmRowVersionState(long value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.HighestAurmUserModelRowVersionPermanent = value;
        }

        public sealed class PendingCountState : CountState<int>
        {
            public PendingCountState(int value, bool replace, ControllerStateBase next) : base(value, replace, next) { }
            protected override void Set(State state) => state.PendingCount = replace ? value : state.PendingCount + value;
        }

        public sealed class SyncProgressState : ValueState<IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus>
        {
            public SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.DataSync = value;
        }

        public sealed class SyncCompleteState : ValueState<bool>
        {
            public SyncCompleteState(bool value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.FirstSyncStatus = value;
        }

        public sealed class SyncFinishedState : ValueState<uint>
        {
            public SyncFinishedState(uint value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.SyncIndex = value;
        }

        public sealed class StringState : ValueState<string>
        {
            public StringState(string value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.UserExpansionKitVersion = value;
        }

        public sealed class ConnectivityState : ValueState<State.PeripheralConnectivityState>
        {
            public ConnectivityState(State.PeripheralConnectivityState value, ControllerStateBase next) : base(value, next) { }
            protected override void Set(State state) => state.UEKConnection = value;
        }
    }
}
