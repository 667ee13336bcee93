using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// One LAN module with its state, its controller and the inputs, auxiliaries and Unibus
    /// modules under it. Filled on the server (Initialize), kept current on the client
    /// (UpdateCache) and reports the client's edits through ObjectUpdated.
    /// </summary>
    [Serializable]
    public class ModuleComponentCache : INotifyPropertyChanged
    {
        private LANModuleBase m_module;
        private ModuleState m_state;
        private Controller m_controller;

        public LANModuleBase Module { get { return m_module; } set { m_module = value; OnPropertyChanged("Module"); } }
        public ModuleState State { get { return m_state; } set { m_state = value; OnPropertyChanged("State"); } }
        public Controller Controller { get { return m_controller; } set { m_controller = value; OnPropertyChanged("Controller"); } }

        public BindingList<Input> Inputs { get; set; } = new BindingList<Input>();
        public BindingList<Auxiliary> Auxiliaries { get; set; } = new BindingList<Auxiliary>();
        public BindingList<UnibusModule> UnibusModules { get; set; } = new BindingList<UnibusModule>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised for an object the user changed, so it can be saved.</summary>
        [field: NonSerialized]
        public event EventHandler<EventArgs<DBObject>> ObjectUpdated;

        /// <summary>
        /// Loads the module with the given id, its state, its controller and its components.
        /// </summary>
        public void Initialize(long moduleId, ISession session)
        {
            m_module = session.GetObject<LANModuleBase>(moduleId);
            m_state = session.GetObject<ModuleState>(moduleId);
            m_controller = session.GetObject<Controller>(m_module.ControllerID);

            long firstInput = new Input(m_module, 1).ID;
            Inputs = new BindingList<Input>(session.CreateQuery<Input>()
                .Where(Filter.Between("ID", firstInput, firstInput + Controller.NumInputs(m_module.ModuleType) - 1)).List());
            long firstAux = new Auxiliary(m_module, 1).ID;
            Auxiliaries = new BindingList<Auxiliary>(session.CreateQuery<Auxiliary>()
                .Where(Filter.Between("ID", firstAux, firstAux + Controller.NumAuxes(m_module.ModuleType) - 1)).List());
            UnibusModules = new BindingList<UnibusModule>(m_module.UnibusModules ?? new System.Collections.Generic.List<UnibusModule>());
        }

        /// <summary>
        /// Hooks the component lists on the client, so a property edited in a list is reported
        /// through ObjectUpdated.
        /// </summary>
        public void InitializeUIEvents()
        {
            Inputs.ListChanged += ComponentList_ListChanged;
            Auxiliaries.ListChanged += ComponentList_ListChanged;
            UnibusModules.ListChanged += ComponentList_ListChanged;
        }

        private void ComponentList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only an edit of an item's property carries a descriptor; a replaced item does not.
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
                NotifyObjectUpdated((DBObject)((System.Collections.IList)sender)[e.NewIndex]);
        }

        public void NotifyObjectUpdated(DBObject obj)
        {
            ObjectUpdated?.Invoke(this, new EventArgs<DBObject>(obj));
        }

        /// <summary>
        /// Puts changed components from the server in place of the cached ones, adds new ones and
        /// removes deleted ones.
        /// </summary>
        public void UpdateCache(System.Collections.Generic.List<ModuleCacheUpdate> changes)
        {
            foreach (var change in changes)
            {
                switch (change.Type)
                {
                    case ModuleCacheType.Module: Module = (LANModuleBase)change.Item; break;
                    case ModuleCacheType.State: State = (ModuleState)change.Item; break;
                    case ModuleCacheType.Controller: Controller = (Controller)change.Item; break;
                    case ModuleCacheType.ControllerState:
                        if (Controller != null) Controller.State = (IXLAVO.Integriti.DbObjects.Controllers.ControllerState)change.Item;
                        OnPropertyChanged("Controller");
                        break;
                    case ModuleCacheType.Input: Update(Inputs, change); break;
                    case ModuleCacheType.Auxiliary: Update(Auxiliaries, change); break;
                    case ModuleCacheType.UnibusModule: Update(UnibusModules, change); break;
                    case ModuleCacheType.InputState: SetState(Inputs, (EntityState)change.Item); break;
                    case ModuleCacheType.AuxiliaryState: SetState(Auxiliaries, (EntityState)change.Item); break;
                }
            }
        }

        private static void Update<T>(BindingList<T> list, ModuleCacheUpdate change) where T : DBObject
        {
            object id = change.Deleted ? change.Item : ((T)change.Item).GetIdentity();
            int index = list.ToList().FindIndex(x => Equals(x.GetIdentity(), id));
            if (change.Deleted)
            {
                if (index >= 0) list.RemoveAt(index);
            }
            else if (index >= 0) list[index] = (T)change.Item;
            else list.Add((T)change.Item);
        }

        private static void SetState<T>(BindingList<T> list, EntityState state) where T : Entity
        {
            int index = list.ToList().FindIndex(x => Equals(x.ID, state.ID));
            if (index < 0) return;
            list[index].State = state;
            list.ResetItem(index);
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
