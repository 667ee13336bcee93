/*
 * Tracks which database objects belonging to one LAN module have changed and hands them back as
 * ModuleCacheUpdate items on demand. The constructor subscribes to the messaging service.
 * InitializeQuery must then be called with a module id: it loads a ModuleComponentCache and
 * records the module and controller ids plus inclusive id ranges for the module's inputs,
 * auxiliaries and Unibus modules. Incoming DataChangedMessages and explicit RequestComponentUpdate
 * calls mark changes, either as single-object flags or as ChangeItem lists guarded by lockObj, and
 * raise ComponentChanged. GetComponentChanges drains those marks and reloads the changed objects
 * in one database session, and Dispose detaches the message handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;

namespace App.Reporting
{
    /// <summary>
    /// Holds the state of components for a single module.
    /// </summary>
    public sealed class ModuleDashboardQuery : IModuleDashboardQuery, IRPCInterface, IRemoteDisposable, IDisposable
    {
        /// <summary>
        /// Null until the first InitializeQuery call; a non-null value is what tells
        /// InitializeQuery that state from an earlier module must be reset.
        /// </summary>
        private ModuleComponentCache _moduleCache;

        /// <summary>
        /// These flags cover the single module and controller objects. The message handler and
        /// RequestComponentUpdate set them, GetComponentChanges clears them, and none of these
        /// accesses takes lockObj.
        /// </summary>
        private bool changedModuleStateFlag = false;
        private bool changedFullModuleFlag = false;
        private bool changedControllerFlag = false;
        private bool changedControllerStateFlag = false;

        /// <summary>
        /// Collections of component ids that have changed and their deletion status
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// Each list holds at most one ChangeItem per id, because AddUpdatedComponents updates an
        /// existing entry instead of adding a second one.
        /// </summary>
        private List<ChangeItem> changedInputs = new List<ChangeItem>();
        private List<ChangeItem> changedInputStates = new List<ChangeItem>();
        private List<ChangeItem> changedAuxs = new List<ChangeItem>();
        private List<ChangeItem> changedAuxStates = new List<ChangeItem>();
        private List<ChangeItem> changedUnibusModules = new List<ChangeItem>();

        /// <summary>
        /// Cached ids for convenience
        /// </summary>
        private long moduleId = -1;
        private int controllerId = -1;
        /// <summary>
        /// Each first/last pair is an inclusive id range tested by CheckForEntityRangeChange; all
        /// of them stay -1 until InitializeQuery sets them.
        /// </summary>
        private long firstInputId = -1;
        private long lastInputId = -1;
        private long firstAuxId = -1;
        private long lastAuxId = -1;
        private long firstUnibusId = -1;
        private long lastUnibusId = -1;

        #region public functions
        /// <summary>
        /// The subscription starts here, so messages can reach the handler before InitializeQuery
        /// has run, while every cached id is still -1.
        /// </summary>
        public ModuleDashboardQuery()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += MessagingServices_MessageReceived;
        }

        /// <inheritdoc/>
        public event EventHandler ComponentChanged;

        /// <summary>
        /// Passes null for both sender and arguments, so handlers only learn that something changed
        /// and must call GetComponentChanges to find out what.
        /// </summary>
        private void RaiseModuleChanged()
        {
            ComponentChanged?.Invoke(null, null);
        }

        /// <summary>
        /// Init module cache and init cached components
        /// </summary>
        public void InitializeQuery(long moduleId)
        {
            // Clear any caches held for any previously initialised LAN module
            if (_moduleCache != null)
            {
                // The new module has different ids, so marks left from the old module would
                // otherwise be reloaded and returned as if they belonged to the new one.
                this.moduleId = -1;
                controllerId = -1;
                firstInputId = -1;
                lastInputId = -1;
                firstAuxId = -1;
                lastAuxId = -1;
                firstUnibusId = -1;
                lastUnibusId = -1;

                this.changedModuleStateFlag = false;
                this.changedFullModuleFlag = false;
                this.changedControllerFlag = false;
                this.changedControllerStateFlag = false;

                this.changedInputs.Clear();
                this.changedInputStates.Clear();
                this.changedAuxs.Clear();
                this.changedAuxStates.Clear();
                this.changedUnibusModules.Clear();
            }

            // The session is disposed at the end of the using block, so every read needed to build
            // the cache and the id ranges happens inside it.
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                _moduleCache = new ModuleComponentCache();
                _moduleCache.Initialize(moduleId, session);

                // The parameter shadows the field, hence the explicit this.
                this.moduleId = moduleId;
                controllerId = _moduleCache.Controller.ID;

                // The range assumes the module's inputs have consecutive ids starting at the one
                // built with number 1. For example, if that id were 1000 and the module type had
                // 16 inputs, lastInputId would be 1000 + 16 - 1 = 1015.
                firstInputId = new Input(_moduleCache.Module, 1).ID;
                lastInputId = firstInputId + Controller.NumInputs(_moduleCache.Module.ModuleType) - 1;
                // The auxiliary range is derived the same way from the module type's aux count.
                firstAuxId = new Auxiliary(_moduleCache.Module, 1).ID;
                lastAuxId = firstAuxId + Controller.NumAuxes(_moduleCache.Module.ModuleType) - 1;

                // The bounds combine this controller, module type and module number with the
                // lowest type and index (Undefined, 0) and the highest (Auxiliary, 255). Any key
                // numerically between them is treated as one of this module's Unibus modules.
                firstUnibusId = UnibusKey.Create(
                    controllerId,
                    _moduleCache.Module.ModuleType,
                    NaturalKey.GetModuleNumber(_moduleCache.Module.ID),
                    UnibusType.Undefined,
                    0
                );

                lastUnibusId = UnibusKey.Create(
                    controllerId,
                    _moduleCache.Module.ModuleType,
                    NaturalKey.GetModuleNumber(_moduleCache.Module.ID),
                    UnibusType.Auxiliary,
                    255
                );
            }
        }

        /// <summary>
        /// Provides access to the module cache.
        /// </summary>
        public ModuleComponentCache GetModuleCache()
        {
            return _moduleCache;
        }
        #endregion public functions
        #region private functions

        /// <summary>
        /// Flags the given component(s) as changed so that the next query returns them
        /// </summary>
        public void RequestComponentUpdate(Type type, List<object> ids)
        {
            // The flag chain and the list chain below are independent; flags are set without
            // taking lockObj. A type that matches neither chain records nothing but still raises
            // ComponentChanged.
            if (typeof(LANModuleBase).IsAssignableFrom(type)) changedFullModuleFlag = true;
            else if (typeof(ModuleState).IsAssignableFrom(type)) changedModuleStateFlag = true;
            else if (typeof(Controller).IsAssignableFrom(type)) changedControllerFlag = true;
            else if (typeof(ControllerState).IsAssignableFrom(type)) changedControllerStateFlag = true;

            lock (lockObj)
            {
                // OfType<long> silently drops ids of any other type. Entries are always marked as
                // not deleted, which turns an earlier delete mark for the same id back into an
                // update.
                if (typeof(Input).IsAssignableFrom(type))
                {
                    // Flag these inputs with the change indication.
                    AddUpdatedComponents(changedInputs, ids.OfType<long>(), false);
                }
                else if (typeof(InputState).IsAssignableFrom(type))
                {
                    // Flag these input states with the change indication.
                    AddUpdatedComponents(changedInputStates, ids.OfType<long>(), false);
                }
                else if (typeof(Auxiliary).IsAssignableFrom(type))
                {
                    // Flag these auxes with the change indication.
                    AddUpdatedComponents(changedAuxs, ids.OfType<long>(), false);
                }
                else if (typeof(AuxState).IsAssignableFrom(type))
                {
                    // Flag these aux states with the change indication.
                    AddUpdatedComponents(changedAuxStates, ids.OfType<long>(), false);
                }
                else if (typeof(UnibusModule).IsAssignableFrom(type))
                {
                    // Flag these unibus modules with the change indication.
                    AddUpdatedComponents(changedUnibusModules, ids.OfType<long>(), false);
                }
            }

            // Raised even when the type matched nothing.
            RaiseModuleChanged();
        }
        /// <summary>
        /// Collects the changes recorded since the last call and loads the changed components
        /// </summary>
        /// <returns>List of updates for the changed components</returns>
        public List<ModuleCacheUpdate> GetComponentChanges()
        {
            // Grab all the current cached data and clear it.
            List<ChangeItem> inputsCopy;
            List<ChangeItem> inputStatesCopy;
            List<ChangeItem> auxesCopy;
            List<ChangeItem> auxStatesCopy;
            List<ChangeItem> unibusModulesCopy;

            // Copying and clearing under a single lock means a change arriving concurrently lands
            // either in this batch or in the next one, and is not lost between the copy and the
            // clear.
            lock (lockObj)
            {
                inputsCopy = changedInputs.ToList();
                inputStatesCopy = changedInputStates.ToList();
                auxesCopy = changedAuxs.ToList();
                auxStatesCopy = changedAuxStates.ToList();
                unibusModulesCopy = changedUnibusModules.ToList();

                changedInputs.Clear();
                changedInputStates.Clear();
                changedAuxs.Clear();
                changedAuxStates.Clear();
                changedUnibusModules.Clear();
            }

            var ret = new List<ModuleCacheUpdate>();

            // Updates are appended in a fixed order: module, module state, controller, controller
            // state, inputs, auxes, input states, aux states, Unibus modules.
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // Each set flag yields one update built from a fresh load by the cached id, and
                // the flag is then cleared so the next call does not repeat it.
                if (changedFullModuleFlag)
                {
                    ret.Add(
                        new ModuleCacheUpdate(
                            ModuleCacheType.Module,
                            session.GetObject<LANModuleBase>(this.moduleId)
                        )
                    );
                    changedFullModuleFlag = false;
                }

                if (changedModuleStateFlag)
                {
                    ret.Add(
                        new ModuleCacheUpdate(
                            ModuleCacheType.ModuleState,
                            session.GetObject<ModuleState>(this.moduleId)
                        )
                    );
                    changedModuleStateFlag = false;
                }

                if (changedControllerFlag)
                {
                    ret.Add(
                        new ModuleCacheUpdate(
                            ModuleCacheType.Controller,
                            session.GetObject<Controller>(this.controllerId)
                        )
                    );
                    changedControllerFlag = false;
                }

                if (changedControllerStateFlag)
                {
                    ret.Add(
                        new ModuleCacheUpdate(
                            ModuleCacheType.ControllerState,
                            session.GetObject<ControllerState>(this.controllerId)
                        )
                    );
                    changedControllerStateFlag = false;
                }

                // Deleted ids cannot be loaded, so they become id-only updates (third argument
                // true). All remaining ids are fetched together in one query.
                if (inputsCopy.Count > 0)
                {
                    // Add an update for each input that was deleted
                    ret.AddRange(inputsCopy.Where(r => r.ItemDeleted).Select(r => new ModuleCacheUpdate(ModuleCacheType.Input, r.ItemId, true)));

                    if (inputsCopy.Any(r => !r.ItemDeleted))
                    {
                        ret.AddRange(
                            // use query object to pass it in a filter, as list is too big to fit in a single where ... in
                            session.CreateQuery<Input>()
                                .Where(Filter.AnyOf(nameof(Input.ID), inputsCopy.Where(r => !r.ItemDeleted).Select(r => (object)r.ItemId)))
                                .List()
                                .Select(input => new ModuleCacheUpdate(ModuleCacheType.Input, input))
                        );
                    }
                }

                // Auxiliaries follow the same delete-then-load pattern as inputs.
                if (auxesCopy.Count > 0)
                {
                    // Add an update for each aux that was deleted
                    ret.AddRange(auxesCopy.Where(r => r.ItemDeleted).Select(r => new ModuleCacheUpdate(ModuleCacheType.Aux, r.ItemId, true)));
                    if (auxesCopy.Any(r => !r.ItemDeleted))
                    {
                        ret.AddRange(
                            session.CreateQuery<Auxiliary>()
                                .Where(Filter.AnyOf(nameof(Auxiliary.ID), auxesCopy.Where(r => !r.ItemDeleted).Select(r => (object)r.ItemId)))
                                .List()
                                .Select(aux => new ModuleCacheUpdate(ModuleCacheType.Aux, aux))
                        );
                    }
                }

                // Only non-deleted entries are used for input states, so a deleted state produces
                // no update at all, unlike deleted inputs, auxes and Unibus modules. Aux states
                // below behave the same way.
                if (inputStatesCopy.Any(r => !r.ItemDeleted))
                {
                    var changed = session.CreateQuery<InputState>()
                        .Where(Filter.AnyOf(nameof(InputState.ID), inputStatesCopy.Where(r => !r.ItemDeleted).Select(r => (object)r.ItemId)))
                        .List();

                    ret.AddRange(changed.Select(inState => new ModuleCacheUpdate(ModuleCacheType.InputState, inState)));
                }

                if (auxStatesCopy.Any(r => !r.ItemDeleted))
                {
                    ret.AddRange(
                        session.CreateQuery<AuxState>()
                            .Where(Filter.AnyOf(nameof(AuxState.ID), auxStatesCopy.Where(r => !r.ItemDeleted).Select(r => (object)r.ItemId)))
                            .List()
                            .Select(auxState => new ModuleCacheUpdate(ModuleCacheType.AuxState, auxState))
                    );
                }

                // Unibus modules follow the same delete-then-load pattern as inputs, using the
                // UbdModule cache type.
                if (unibusModulesCopy.Count > 0)
                {
                    // Add an update for each unibus module that was deleted
                    ret.AddRange(unibusModulesCopy.Where(r => r.ItemDeleted).Select(r => new ModuleCacheUpdate(ModuleCacheType.UbdModule, r.ItemId, true)));
                    if (unibusModulesCopy.Any(r => !r.ItemDeleted))
                    {
                        ret.AddRange(
                            session.CreateQuery<UnibusModule>()
                                .Where(Filter.AnyOf(nameof(UnibusModule.ID), unibusModulesCopy.Where(r => !r.ItemDeleted).Select(r => (object)r.ItemId)))
                                .List()
                                .Select(ub => new ModuleCacheUpdate(ModuleCacheType.UbdModule, ub))
                        );
                    }
                }
            }

            // The list is empty when nothing was marked, although a session is still opened.
            return ret;
        }

        /// <summary>
        /// Handle new message received.
        /// If the message is a data changed message that touches one of the components of this module,
        /// records the change and raises the ComponentChanged event.
        /// </summary>
        private void MessagingServices_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Any message that is not a DataChangedMessage is ignored.
            var message = e.Message as DataChangedMessage;
            if (message == null)
                return;

            // Checks run in a fixed order and stop at the first match, so each message is recorded
            // against at most one category.
            if (CheckForEntityChange(message, typeof(LANModuleBase), moduleId, ref changedFullModuleFlag))
                return;
            if (CheckForEntityChange(message, typeof(ModuleState), moduleId, ref changedModuleStateFlag))
                return;
            if (CheckForEntityChange(message, typeof(Controller), controllerId, ref changedControllerFlag))
                return;
            if (CheckForEntityChange(message, typeof(ControllerState), controllerId, ref changedControllerStateFlag))
                return;
            if (CheckForEntityRangeChange(message, typeof(Input), firstInputId, lastInputId, changedInputs))
                return;
            if (CheckForEntityRangeChange(message, typeof(Auxiliary), firstAuxId, lastAuxId, changedAuxs))
                return;
            // InputState ids are matched against the input id range, and AuxState ids below
            // against the aux range, so each state is taken to share its component's id.
            if (CheckForEntityRangeChange(message, typeof(InputState), firstInputId, lastInputId, changedInputStates))
                return;
            if (CheckForEntityRangeChange(message, typeof(AuxState), firstAuxId, lastAuxId, changedAuxStates))
                return;
            if (CheckForEntityRangeChange(message, typeof(UnibusModule), firstUnibusId, lastUnibusId, changedUnibusModules))
                return;
        }
        /// <summary>
        /// IsAssignableFrom lets messages about subclasses of the given type match. The id is typed
        /// as object so the long module id and the int controller id fit one signature. The
        /// message's change type is not consulted, so a delete only sets the flag, and
        /// GetComponentChanges then loads the object by id.
        /// </summary>
        private bool CheckForEntityChange(DataChangedMessage msg, Type type, object dbObjId, ref bool changedFlag)
        {
            // Check if the msg contains the cached component
            if (type.IsAssignableFrom(msg.EntityType) && msg.Identities.Contains(dbObjId))
            {
                changedFlag = true;
                RaiseModuleChanged();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only identities inside first..last inclusive are recorded; other ids in the same message
        /// are ignored. For example, with a range of 1000..1015 and message ids 1010 and 1020, only
        /// 1010 is recorded. A Delete change type marks the recorded ids as deleted, and any other
        /// change type marks them as updated.
        /// </summary>
        private bool CheckForEntityRangeChange(DataChangedMessage message, Type type, long first, long last, List<ChangeItem> ids)
        {
            // Check if the msg contains any of the cached range
            if (type.IsAssignableFrom(message.EntityType) && message.Identities.OfType<long>().Any(r => first <= r && r <= last))
            {
                lock (lockObj)
                {
                    AddUpdatedComponents(
                        ids,
                        message.Identities.OfType<long>().Where(r => first <= r && r <= last),
                        message.ChangeType == ChangeType.Delete
                    );
                }

                RaiseModuleChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each id needs a linear search of the list. ItemId.Equals compares boxed values, so a
        /// stored long matches only a long of the same value. A later mark overwrites the deleted
        /// flag, so a delete followed by an update is reported as an update.
        /// </summary>
        private void AddUpdatedComponents<T>(List<ChangeItem> ccs, IEnumerable<T> ids, bool deleted)
        {
            foreach (var id in ids)
            {
                ChangeItem itemForUpdate = ccs.FirstOrDefault(cc => cc.ItemId.Equals(id));

                if (itemForUpdate != null)
                {
                    itemForUpdate.ItemDeleted = deleted;
                    continue;
                }

                // add general silent update for these ids
                ccs.Add(new ChangeItem()
                {
                    ItemId = id,
                    ItemDeleted = deleted
                });
            }
        }

        /// <summary>
        /// Detaching matters because the messaging service's event keeps a reference to this
        /// instance and would keep invoking the handler. The cache and the change lists are left
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= MessagingServices_MessageReceived;
        }
        #endregion private functions

        /// <summary>
        /// A changed component id and whether the component was deleted.
        /// </summary>
        private sealed class ChangeItem
        {
            /// <summary>
            /// Typed as object because AddUpdatedComponents is generic; both of its callers pass
            /// ids filtered with OfType&lt;long&gt;.
            /// </summary>
            public object ItemId { get; set; }
            public bool ItemDeleted { get; set; }
        }
    }
}
