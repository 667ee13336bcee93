/*
 * Keeps a cache of boolean output and control states addressed by a 16-bit number, computed from
 * entity states held on a server. Load builds the group lookup, seeds every address from each
 * group's initial state, then marks the cache loaded. After that, data-changed messages for known
 * entities queue their ids, and a debounced refresh re-reads those entities through a database
 * session. Each state is mapped through its group's assignments onto the arrays. Each array has
 * its own lock, so readers get a consistent copy of one array while writers update another.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public class EntityStateCache : IDisposable
    {
        /// <summary>
        /// 65536 covers every ushort value, so any ushort address or start index falls inside the
        /// arrays.
        /// </summary>
        const int RegisterCount = 65536;
        private DatabaseManager serverConnection;
        private volatile bool loaded;
        bool[] outputStates = new bool[RegisterCount];
        bool[] controlStates = new bool[RegisterCount];
        ushort[] outputValues = new ushort[RegisterCount];
        ushort[] controlValues = new ushort[RegisterCount];
        object outputStatesLock = new object(), controlStatesLock = new object(), outputValuesLock = new object(), controlValuesLock = new object();

        /// <summary>
        /// Pending entity ids, shared between the message handler and the refresh, and guarded by
        /// changedIdsLock; the set drops duplicates, so an entity that changes several times in one
        /// burst is queried once.
        /// </summary>
        HashSet<object> changedIds = new HashSet<object>();
        object changedIdsLock = new object();
        /// <summary>
        /// Bursts of messages closer together than 20 ms collapse into one refresh.
        /// </summary>
        private ThrottledAction refreshThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(20d));

        Dictionary<object, EntityGroup> groups = new Dictionary<object, EntityGroup>();

        public EntityStateCache(DatabaseManager connection)
        {
            this.serverConnection = connection;
            this.serverConnection.MessagingServices.MessageReceived += this.OnMessageReceived;
        }

        public void Load(List<EntityGroup> entityGroups)
        {
            // ToDictionary throws if two groups share an EntityID, so ids must be unique; the
            // dictionary is what both message filtering and state mapping consult.
            this.groups = entityGroups.ToDictionary(group => group.EntityID);
            this.UpdateAllStates();

            // The flag is set only after the initial states are written. A refresh that runs
            // earlier returns before clearing changedIds, so any ids queued during loading stay
            // pending. The debounce below then drains them.
            loaded = true;
            this.refreshThrottle.Debounce(() =>
            {
                RefreshChangedStates();
            }
            , false);
        }

        private void UpdateAllStates()
        {
            foreach (var entry in this.groups)
                this.UpdateState(entry.Value.InitialState);
        }

        /// <summary>
        /// Returns a snapshot copy taken under the lock. If start plus count runs past the end,
        /// Take returns fewer items. For example, start 65530 with count 10 yields 6 values.
        /// </summary>
        public bool[] GetOutputStates(ushort start, ushort count)
        {
            lock (this.outputStatesLock)
                return this.outputStates.Skip(start).Take(count).ToArray();
        }

        public bool[] GetControlStates(ushort start, ushort count)
        {
            lock (this.controlStatesLock)
                return this.controlStates.Skip(start).Take(count).ToArray();
        }

        public ushort[] GetOutputValues(ushort start, ushort count)
        {
            lock (this.outputValuesLock)
                return this.outputValues.Skip(start).Take(count).ToArray();
        }

        public ushort[] GetControlValues(ushort start, ushort count)
        {
            lock (this.controlValuesLock)
                return this.controlValues.Skip(start).Take(count).ToArray();
        }

        /// <summary>
        /// Runs on the messaging service's event, so it can overlap with Load, with refreshes and
        /// with readers; it only queues work and leaves the database query to the throttled
        /// refresh.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (!(e.Message is DataChangedMessage message))
                return;

            // This is an exact type comparison, so a message whose EntityType is a subtype of
            // EntityState is ignored here.
            if (typeof(EntityState) == message.EntityType)
            {
                // The query is lazy and is evaluated twice, once by Any and once by UnionWith; ids
                // not present in groups are dropped.
                var ids = message.Identities.Where(id => this.groups.ContainsKey(id));
                if (!ids.Any())
                    return;

                lock (this.changedIdsLock)
                    this.changedIds.UnionWith(ids);
                this.refreshThrottle.Debounce(() =>
                {
                    RefreshChangedStates();
                }
                , false);
            }
        }

        private void RefreshChangedStates()
        {
            if (!loaded)
                return;

            List<object> ids;
            // The pending set is copied and cleared under the lock, so ids arriving during the
            // database query go into a fresh batch for the next refresh.
            lock (this.changedIdsLock)
            {
                ids = this.changedIds.Where(id => this.groups.ContainsKey(id)).ToList();
                this.changedIds.Clear();
            }

            if (ids == null || ids.Count == 0)
                return;

            List<EntityState> states = new List<EntityState>();
            // The session is disposed before the arrays are updated, so no database resource is
            // held while mapping states.
            using (var session = this.serverConnection.GetSession())
            {
                var query = session.CreateLinqQuery<EntityState>();
                states = query.Where(x => ids.Contains(x.ID)).ToList();
            }

            foreach (var state in states)
            {
                var group = this.groups[state.ID];
                this.UpdateState(state);
            }
        }

        /// <summary>
        /// Null states and states without a matching group are ignored. Each assignment of the
        /// group writes one address. Assignment types not handled by the switch leave their address
        /// untouched. If the state is not the type a case expects, the cast yields null and the
        /// address is set to false.
        /// </summary>
        private void UpdateState(EntityState state)
        {
            if (state == null)
                return;
            if (!this.groups.TryGetValue(state.ID, out var group))
                return;
            foreach (var rule in group.Assignments)
            {
                switch (rule.Type)
                {
                    case AccessFunction.DoorLock:
                        var lockDoor = state as DoorState;
                        var isLocked = lockDoor != null && (lockDoor.State == DoorState.DState.Locked || lockDoor.State == DoorState.DState.Timed_Lock);
                        this.SetOutputState(rule.Address, isLocked);
                        break;
                    case AccessFunction.DoorOpen:
                        var openDoor = state as DoorState;
                        var isOpen = openDoor != null && openDoor.IsOpen;
                        this.SetOutputState(rule.Address, isOpen);
                        break;
                    case AccessFunction.DoorForced:
                        var forcedDoor = state as DoorState;
                        var isForced = forcedDoor != null && forcedDoor.Forced;
                        this.SetOutputState(rule.Address, isForced);
                        break;
                    case AccessFunction.DoorDotl:
                        var dotlDoor = state as DoorState;
                        var isDotl = dotlDoor != null && dotlDoor.DOTL;
                        this.SetOutputState(rule.Address, isDotl);
                        break;
                    case AccessFunction.AreaArmed:
                        var armedArea = state as AreaState;
                        var isArmed = armedArea != null && (armedArea.State == AreaState.AState.Armed || armedArea.State == AreaState.AState.ArmedNo24H);
                        this.SetOutputState(rule.Address, isArmed);
                        break;
                    case AccessFunction.AuxState:
                        var aux = state as AuxState;
                        var isAuxOn = aux != null && aux.IsOn;
                        this.SetOutputState(rule.Address, isAuxOn);
                        break;
                    case AccessFunction.InputAlarm:
                        var alarmInput = state as InputState;
                        // The count of entries in GetAllAlarms decides the result. For example,
                        // alarms {7} give false, {7, 3} give true and {3} give true. Two or more
                        // entries always count as alarm, while a single entry counts only if it is
                        // not 7.
                        var alarmCount = alarmInput != null ? alarmInput.GetAllAlarms().Count : 0;
                        var isInAlarm = alarmInput != null && alarmCount > 1 || (alarmCount == 1 && !alarmInput.GetAllAlarms().Contains(7));
                        this.SetOutputState(rule.Address, isInAlarm);
                        break;
                    case AccessFunction.InputIsolate:
                        var isolatedInput = state as InputState;
                        var isIsolated = isolatedInput != null && isolatedInput.GetAllAlarms().Contains(7);
                        this.SetOutputState(rule.Address, isIsolated);
                        break;
                    // The unlock control address reads true whenever the door is locked or timed
                    // locked. Grant access, below, reads true only for timed lock.
                    case AccessFunction.ControlDoorUnlock:
                        var unlockDoor = state as DoorState;
                        var unlockActive = unlockDoor != null && (unlockDoor.State == DoorState.DState.Locked || unlockDoor.State == DoorState.DState.Timed_Lock);
                        this.SetControlState(rule.Address, unlockActive);
                        break;
                    case AccessFunction.ControlDoorGrantAccess:
                        var grantDoor = state as DoorState;
                        var grantActive = grantDoor != null && grantDoor.State == DoorState.DState.Timed_Lock;
                        this.SetControlState(rule.Address, grantActive);
                        break;
                    case AccessFunction.ControlAreaArm:
                        var armArea = state as AreaState;
                        var armActive = armArea != null && (armArea.State == AreaState.AState.Armed || armArea.State == AreaState.AState.ArmedNo24H);
                        this.SetControlState(rule.Address, armActive);
                        break;
                    case AccessFunction.ControlAuxTurnOn:
                        var controlAux = state as AuxState;
                        var auxActive = controlAux != null && controlAux.IsOn;
                        this.SetControlState(rule.Address, auxActive);
                        break;
                    case AccessFunction.ControlInputIsolate:
                        var controlInput = state as InputState;
                        var isolateActive = controlInput != null && controlInput.GetAllAlarms().Contains(7);
                        this.SetControlState(rule.Address, isolateActive);
                        break;
                }
            }
        }

        /// <summary>
        /// The caller's ushort address indexes directly into an array of RegisterCount entries, so
        /// no range check is needed.
        /// </summary>
        private void SetOutputState(ushort address, bool value)
        {
            lock (this.outputStatesLock)
                this.outputStates[address] = value;
        }

        private void SetControlState(ushort address, bool value)
        {
            lock (this.controlStatesLock)
                this.controlStates[address] = value;
        }

        /// <summary>
        /// Detaches the handler from the connection's event. Without this, the connection keeps the
        /// cache reachable and keeps calling the handler after the cache is no longer used.
        /// </summary>
        public void Dispose()
        {
            this.serverConnection.MessagingServices.MessageReceived -= this.OnMessageReceived;
        }
    }
}
