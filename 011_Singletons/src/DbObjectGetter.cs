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
                return this.session.Services.DataServices;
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
            return RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Services.DefaultPersistenceContext), this.DataServices.GetObject(entityType, id), false);
        }

        public T GetObjectById<T>(object id)
            where T : DBObject
        {
            return ((T)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Services.DefaultPersistenceContext), this.DataServices.GetObject<T>(id), false)));
        }

        public T GetObjectBypassingPermissions<T>(object id)
            where T : DBObject
        {
            return ((T)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Services.DefaultPersistenceContext), this.DataServices.GetObject_BypassPermissions<T>(id), false)));
        }

        public GetObjectResult FetchObjectResult(Type entityType, object id)
        {
            GetObjectResult result = this.DataServices.SafeGetObject(entityType, id);
            if ((result.Object == null))
            {
                if ((typeof(GlobalEntity).IsAssignableFrom(entityType) == true))
                {
                    return result;
                }
                DBObject obj = (Activator.CreateInstance(entityType) as DBObject);
                IXLAVO.ORM.ORMUtilities.SetEntityIdentity(obj, id);
                AbstractIntegritiObject integirtiObject = obj as AbstractIntegritiObject;
                if ((integirtiObject != null))
                {
                    integirtiObject.Name = EntityManager.GetDefaultName(Convert.ToInt64(id));
                }
                result.Object = obj;
            }
            AbstractIntegritiObject fullObject = (result.Object as AbstractIntegritiObject);
            switch (result.ResultType)
            {
                case GetObjectResult.ResultTypes.Found:
                    result.Object = RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Services.DefaultPersistenceContext), result.Object, false);
                    break;
                case GetObjectResult.ResultTypes.NotFound:
                    if ((fullObject != null))
                    {
                        fullObject.Name = string.Format("The object of type '{0}' was not found. It may have been deleted, or the unit may be offline.", new object[] {
                                AttributeHelper.GetTypeName(entityType, false)});
                    }
                    break;
                case GetObjectResult.ResultTypes.NoPermission:
                    if ((fullObject != null))
                    {
                        fullObject.Name = string.Format("The object of type '{0}' exists, but you do not have permissions to view it.", new object[] {
                                AttributeHelper.GetTypeName(entityType, false)});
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
            return ((IList)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Services.DefaultPersistenceContext), this.DataServices.Query(queryParams), false)));
        }

        internal IList FetchListByFields(QParams queryParams, params string[] fields)
        {
            return this.DataServices.Project(queryParams, fields);
        }

        internal IList FetchListByColumns(QParams queryParams, params QueryColumn[] columns)
        {
            return this.DataServices.GroupBy(queryParams, columns);
        }

        internal int CountMatching(QParams queryParams)
        {
            return this.DataServices.Count(queryParams);
        }

        internal List<T> FetchTypedList<T>(QParams queryParams)
        {
            return ((List<T>)(RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(this.session.Services.DefaultPersistenceContext), this.DataServices.GenericQuery<T>(queryParams), false)));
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
                        && global.IsNew()))
            {
                bool wasModified;
                wasModified = global.Name.Equals(Convert.ToString(global.ID));
                if ((global.Timestamp == null))
                {
                    throw new System.ArgumentException(TS.Translate("Timestamp must be set"));
                }
                ushort original;
                original = ((ushort)(global.Timestamp.Value));
                if ((global.Number == 0))
                {
                    IXLAVO.ORM.ORMUtilities.SetEntityIdentity(entity, ClientSession.Current.DataServices.GetObjectByKey(original, entity.GetType()));
                }
                else
                {
                    IXLAVO.ORM.ORMUtilities.SetEntityIdentity(entity, GlobalEntity.ComposeID(original, Convert.ToInt64(global.ID), ((uint)(global.Number))));
                }
                if (wasModified)
                {
                    global.Name = Convert.ToString(global.ID);
                }
            }
            ISurrogateIdentityManager changeTrackable;
            ChangeToken token;
            token = IXLAVO.ORM.ORMUtilities.GetEntityChanges(entity, out changeTrackable);
            if ((token.HasChanges == false))
            {
                return;
            }
            System.Collections.Generic.List<SurrogateIdentity> identities;
            identities = this.DataServices.Save(token);
            changeTrackable.FixupSurrogateIdentities(identities);
            IXLAVO.ORM.ORMUtilities.AcceptEntityChanges(entity);
        }

        public void UpdateEntities(System.Collections.Generic.IEnumerable<object> entities)
        {
            foreach (IEnumerable<object> batch in Misc.SplitEnumerable(entities, 500).ToList())
            {
                System.Collections.Generic.List<TypedIdentifier> list;
                list = batch.Select(row => new TypedIdentifier(row.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(row))).ToList();
                this.DataServices.ExpireObject(list);
            }
        }

        public void DeleteObject(object entity)
        {
            this.DataServices.Delete(entity.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(entity));
        }

        public void DeleteObjects(System.Collections.Generic.IEnumerable<object> entities)
        {
            this.DataServices.Delete(entities.Select(row => new TypedIdentifier(row.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(row))).ToList());
        }

        public void UpdateEntity(object entity)
        {
            object id = IXLAVO.ORM.ORMUtilities.GetEntityIdentity(entity);
            this.DataServices.ExpireObject(entity.GetType(), id);
        }

        public void UpdateObject(Type entityType, object id)
        {
            this.DataServices.ExpireObject(entityType, id);
        }

        public object GetObjectByKey(ushort key, Type entityType)
        {
            return this.DataServices.GetNextID(key, entityType);
        }

        public ControllerBase GetController(ControllerType controllerType)
        {
            int partitionID = this.DataServices.GetAvailableControllerID(controllerType);
            return ControllerBase.GetNewController(controllerType, partitionID);
        }

        public DBObjectXMLSerializer CreateXmlSerializer()
        {
            return new DBObjectXMLSerializer(this);
        }

        public IDataQuery CreateRefreshQuery(EntityRefreshTypes refreshType)
        {
            return this.DataServices.CreateServerList(refreshType);
        }

        public IList CollectEntities(Type type, int count)
        {
            return this.CreateQuery(type).Top(count).List();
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
            return this.DataServices.GetCrossReferences(entityType, id);
        }

        public bool HasPendingChanges(object entity)
        {
            ISurrogateIdentityManager tst;
            return IXLAVO.ORM.ORMUtilities.GetEntityChanges(entity, out tst).HasChanges;
        }

        public System.DateTime GetServerTime()
        {
            return this.DataServices.GetDatabaseUTCNow();
        }

        public List<EntityReferenceObject> GetEntityReferences(List<TypedIdentifier> identifiers, List<Type> types, List<string> fields, bool includeAll)
        {
            return this.DataServices.GetRelatedEntities(identifiers, types, fields, includeAll);
        }
    }
}
