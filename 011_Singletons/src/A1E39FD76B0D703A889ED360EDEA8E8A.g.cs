namespace Singletons
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.LinqProvider;
    using IXLAVO.ORM.XML;
    using IXLAVO.RPC;
    using IXLAVO.Util;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    
    
    public partial class DbObjectGetter : IDBObjectGetter
    {

        private readonly ClientSession session;

        private EventHandler dataChanged;

        private EventHandler dataDeleted;

        private EventHandler dataReloaded;

        internal DbObjectGetter(ClientSession session)
        {
            this.session = session;
        }

        private IDataServices DataServices
        {
            get
            {
                return this.session.Connection.DataServices;
            }
        }

        public void RegisterServiceHandlers()
        {
            this.DataServices.DataChanged += new EventHandler(this.OnServicesDataChanged);
            this.DataServices.DataDeleted += new EventHandler(this.OnServicesDataDeleted);
            this.DataServices.DataReloaded += new EventHandler(this.OnServicesDataReloaded);
        }

        private void OnServicesDataChanged(object sender, EventArgs e)
        {
            if ((this.dataChanged != null))
            {
                this.dataChanged(this, null);
            }
        }

        private void OnServicesDataDeleted(object sender, EventArgs e)
        {
            if ((this.dataDeleted != null))
            {
                this.dataDeleted(this, null);
            }
        }

        private void OnServicesDataReloaded(object sender, EventArgs e)
        {
            EventHandler handler = this.dataReloaded;
            if ((handler == null))
            {
                return;
            }
            handler(this, null);
        }

        public ushort Version
        {
            get
            {
                return 0;
            }
        }
        public event EventHandler DataChanged
        {
            add
            {
                EventHandler handler;
                EventHandler current = this.dataChanged;
                do
                {
                    handler = current;
                    EventHandler combined = ((EventHandler)(System.Delegate.Combine(handler, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.dataChanged, combined, handler);
                }
                while ((current != handler));
            }
            remove
            {
                EventHandler handler;
                EventHandler current = this.dataChanged;
                do
                {
                    handler = current;
                    EventHandler combined = ((EventHandler)(System.Delegate.Remove(handler, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.dataChanged, combined, handler);
                }
                while ((current != handler));
            }
        }

        public event EventHandler DataDeleted
        {
            add
            {
                EventHandler handler;
                EventHandler current = this.dataDeleted;
                do
                {
                    handler = current;
                    EventHandler combined = ((EventHandler)(System.Delegate.Combine(handler, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.dataDeleted, combined, handler);
                }
                while ((current != handler));
            }
            remove
            {
                EventHandler handler;
                EventHandler current = this.dataDeleted;
                do
                {
                    handler = current;
                    EventHandler combined = ((EventHandler)(System.Delegate.Remove(handler, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.dataDeleted, combined, handler);
                }
                while ((current != handler));
            }
        }

        public event EventHandler DataReloaded
        {
            add
            {
                EventHandler handler;
                EventHandler current = this.dataReloaded;
                do
                {
                    handler = current;
                    EventHandler combined = ((EventHandler)(System.Delegate.Combine(handler, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.dataReloaded, combined, handler);
                }
                while ((current != handler));
            }
            remove
            {
                EventHandler handler;
                EventHandler current = this.dataReloaded;
                do
                {
                    handler = current;
                    EventHandler combined = ((EventHandler)(System.Delegate.Remove(handler, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.dataReloaded, combined, handler);
                }
                while ((current != handler));
            }
        }
        public QueryableORMData<T> Query<T>()
        {
            return new OrmQuery<T>();
        }

        public string GetObjectName(Type entityType, object id)
        {
            return this.DataServices.GetObjectName(entityType, id);
        }

        public object GetObject(Type entityType, object id)
        {
            return RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Connection.ObjectCache), this.DataServices.GetObject(entityType, id), false);
        }

        public T GetObjectById<T>(object id)
            where T : DBObject
        {
            return ((T)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Connection.ObjectCache), this.DataServices.GetObject<T>(id), false)));
        }

        public T GetObjectBypassingPermissions<T>(object id)
            where T : DBObject
        {
            return ((T)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Connection.ObjectCache), this.DataServices.GetObject_BypassPermissions<T>(id), false)));
        }

        public GetObjectResult FetchObjectResult(Type entityType, object id)
        {
            GetObjectResult result = this.DataServices.GetObjectResult(entityType, id);
            if ((result.Object == null))
            {
                if ((typeof(IGlobalEntity).IsAssignableFrom(entityType) == true))
                {
                    return result;
                }
                DBObject obj = (Activator.CreateInstance(entityType) as DBObject);
                obj.SetID(id);
                AbstractIntegritiObject integirtiObject = obj as AbstractIntegritiObject;
                if ((integirtiObject != null))
                {
                    integirtiObject.Name = obj.GetDefaultName();
                }
                result.Object = obj;
            }
            AbstractIntegritiObject fullObject = (result.Object as AbstractIntegritiObject);
            switch (result.ResultType)
            {
                case GetObjectResult.ResultTypes.Found:
                    result.Object = RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Connection.ObjectCache), result.Object, false);
                    break;
                case GetObjectResult.ResultTypes.NotFound:
                    if ((fullObject != null))
                    {
                        fullObject.Name = string.Format("The object of type '{0}' was not found. It may have been deleted, or the unit may be offline.", new object[] {
                                DBObject.GetTypeDisplayName(entityType, false)});
                    }
                    break;
                case GetObjectResult.ResultTypes.NoPermission:
                    if ((fullObject != null))
                    {
                        fullObject.Name = string.Format("The object of type '{0}' exists, but you do not have permissions to view it.", new object[] {
                                DBObject.GetTypeDisplayName(entityType, false)});
                    }
                    break;
            }
            return result;
        }
        public IQuery<T> CreateQuery<T>()
        {
            return new TypedQuery<T>(this, null);
        }

        public IQuery CreateQuery(Type entityType)
        {
            return new QueryBase(entityType, this, null);
        }

        internal IList FetchList(QParams queryParams)
        {
            return ((IList)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Connection.ObjectCache), this.DataServices.ExecuteQuery(queryParams), false)));
        }

        internal IList FetchListByFields(QParams queryParams, params string[] fields)
        {
            return this.DataServices.ExecuteQuery(queryParams, fields);
        }

        internal IList FetchListByColumns(QParams queryParams, params QueryColumn[] columns)
        {
            return this.DataServices.ExecuteQuery(queryParams, columns);
        }

        internal int CountMatching(QParams queryParams)
        {
            return this.DataServices.ExecuteDeleteQuery(queryParams);
        }

        internal List<T> FetchTypedList<T>(QParams queryParams)
        {
            return ((List<T>)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Connection.ObjectCache), this.DataServices.GenericQuery<T>(queryParams), false)));
        }
        public System.Collections.Generic.List<T> ListAll<T>()
        {
            return this.CreateQuery<T>().List();
        }

        public void SaveEntity(object entity)
        {
            GlobalEntity global;
            global = (entity as GlobalEntity);
            if (((global != null) 
                        && global.IsNew))
            {
                bool wasModified;
                wasModified = global.Name.Equals(Convert.ToString(global.ID));
                if ((global.Timestamp == null))
                {
                    throw new System.ArgumentException("Timestamp must be set".Translate());
                }
                ushort original;
                original = ((ushort)(global.Timestamp.Value));
                if ((global.Address == 0))
                {
                    entity.SetID(ClientSession.Current.ObjectGetter.GetObjectByKey(original, entity.GetType()));
                }
                else
                {
                    entity.SetID(GlobalEntity.ComposeID(original, Convert.ToInt64(global.ID), ((uint)(global.Address))));
                }
                if (wasModified)
                {
                    global.Name = Convert.ToString(global.ID);
                }
            }
            ISurrogateIdentityManager changeTrackable;
            ChangeToken token;
            token = entity.GetChangeToken(out changeTrackable);
            if ((token.HasChanges == false))
            {
                return;
            }
            System.Collections.Generic.List<SurrogateIdentity> identities;
            identities = this.DataServices.QueryPreviousRecordIdentities(token);
            changeTrackable.UpdateIdentities(identities);
            entity.AcceptChanges();
        }

        public void UpdateEntities(System.Collections.Generic.IEnumerable<object> entities)
        {
            foreach (IEnumerable<object> batch in Misc.SplitEnumerable(entities, 500).ToList())
            {
                System.Collections.Generic.List<TypedIdentifier> list;
                list = batch.Select(row => new TypedIdentifier(row.GetType(), row.GetID())).ToList();
                this.DataServices.ExpireObject(list);
            }
        }

        public void UpdateEntity(object entity)
        {
            object id = entity.GetID();
            this.DataServices.ExpireObject(entity.GetType(), id);
        }

        public void UpdateObject(Type entityType, object id)
        {
            this.DataServices.ExpireObject(entityType, id);
        }

        public object GetObjectByKey(ushort key, Type entityType)
        {
            return this.DataServices.GetObjectType(key, entityType);
        }

        public ControllerBase GetController(ControllerType controllerType)
        {
            int partitionID = this.DataServices.GetPartitionIDForActiveController(controllerType);
            return ControllerBase.Create(controllerType, partitionID);
        }

        public DBObjectXMLSerializer CreateXmlSerializer()
        {
            return new DBObjectXMLSerializer(this);
        }

        public IDataQuery CreateRefreshQuery(EntityRefreshTypes refreshType)
        {
            return this.DataServices.GetRefreshData(refreshType);
        }

        public IList CollectEntities(List<Type> types, int count)
        {
            System.Collections.IList list;
            list = ((IList)(Activator.CreateInstance(typeof(List<IXLAVO.Integriti.DbObjects.Entity>))));
            foreach (Type type in types)
            {
                foreach (object item in this.CollectEntities(type, count))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        public CrossReferenceDetail GetCrossReferences(Type entityType, object id)
        {
            return this.DataServices.GetCrossReferenceDetail(entityType, id);
        }

        public bool HasPendingChanges(object entity)
        {
            ISurrogateIdentityManager tst;
            return entity.GetChangeToken(out tst).HasChanges;
        }

        public System.DateTime GetServerTime()
        {
            return this.DataServices.GetServerTime();
        }

        public List<EntityReferenceObject> GetEntityReferences(List<TypedIdentifier> identifiers, List<Type> types, List<string> fields, bool includeAll)
        {
            return this.DataServices.GetEntityReferenceObjects(identifiers, types, fields, includeAll);
        }
    }
}
