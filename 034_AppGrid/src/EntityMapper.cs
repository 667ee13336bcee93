using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Engine;

namespace App.Grid
{
    /// <summary>
    /// Local cache of the entities a server-mode source has fetched, bound to the client's
    /// persistence context so their references load through it.
    /// </summary>
    public class EntityMapper : global::Singletons.RemotePersistenceContext
    {
        public EntityMapper(IRemotePersistenceContextProxy proxy) : base(proxy)
        {
        }

        public WeakReferenceCache InstanceCache => referenceCache;

        public object GetOrCreate(object entity, bool skipCache) => ResolveReferences(this, entity, skipCache);
    }

    /// <summary>
    /// The row properties a server-mode source writes an entity's reported state into: the indexed
    /// property, or else the entity type's own.
    /// </summary>
    public interface IDOperator
    {
        object IndexedProperty { get; set; }
        object EntityType { get; set; }
    }
}
