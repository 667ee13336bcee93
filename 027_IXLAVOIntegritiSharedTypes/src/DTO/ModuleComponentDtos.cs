namespace IXLAVO.Integriti.SharedTypes.DTO
{
    // Entries of the module dashboard's component cache (ModuleComponentCache) and of the
    // Unibus query results; the callers carry them in lists only.
    public class Controller_v2 { }
    public class ControllerState_v2 { }
    public class UnibusModule_MessageBus { }
    public class Input_v2 { }
    public class InputState_v2 { }
    public class Auxiliary_v2 { }
    public class AuxiliaryState_v2 { }
    public class Inception_Data { }
    public class Inception_State { }
    public class Inception_Integration { }

    /// <summary>One changed item of a module's cache: what kind of entry and its new value.</summary>
    public class ModuleCacheUpdate
    {
        public ModuleCacheUpdate(ModuleCacheType type, object item)
        {
            Type = type;
            Item = item;
        }

        /// <summary>An entry that was deleted: the item is its id.</summary>
        public ModuleCacheUpdate(ModuleCacheType type, object id, bool deleted) : this(type, id)
        {
            Deleted = deleted;
        }

        public ModuleCacheType Type { get; }
        public object Item { get; }
        public bool Deleted { get; }
    }
}
