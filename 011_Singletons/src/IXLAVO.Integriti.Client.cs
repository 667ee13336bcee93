/*
 * Supplies client-side pieces for an entity and permission layer: a permission holder that raises
 * a change event and tests feature predicates against the operator's type, and a loader that hooks
 * assembly resolution to serve an assembly read and decrypted from manifest resources. It also
 * holds a persistence context that loads references and stubs through a remote proxy while
 * consulting a weak reference cache, and a fluent query builder. Every builder call mutates one
 * shared QParams object and returns the same instance, so chained calls describe one query that a
 * DbObjectGetter runs. Remote loads pass their results through ResolveReferences before the caller
 * sees them.
 */
namespace Singletons
{
    [MarkerAttribute]
    internal sealed class MarkerAttribute : System.Attribute {}
    internal class AssemblyInfoAttribute: System.Attribute { public AssemblyInfoAttribute(string str){} }
    /// <summary>
    /// ModuleVersionAttribute stores one module-level integer. OperatorPermissions keeps the
    /// current operator type and a summary, and notifies subscribers through PermissionsChanged.
    /// </summary>
    [MarkerAttribute][System.AttributeUsage(System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)] internal sealed class ModuleVersionAttribute : System.Attribute {public readonly int Version;public ModuleVersionAttribute(int version){Version = version;}} public partial class OperatorPermissions
    {
        /// <summary>
        /// permissionsChanged is the backing field for the event; add and remove update it without
        /// a lock.
        /// </summary>
        IXLAVO.Integriti.DbObjects.Permissions.OperatorType operatorType;System.EventHandler permissionsChanged;public event System.EventHandler PermissionsChanged
        {

            add
            {
                // The loop takes a snapshot, builds the new handler from the snapshot and the
                // value, and stores it only if the field still holds that snapshot.
                System.EventHandler current = permissionsChanged;
                System.EventHandler original;

                do
                {
                    original = current;
                    System.EventHandler combined = (System.EventHandler)SingletonHolder94.Invoke( original, value );
                    // CompareExchange returns what the field held; if another thread changed it in
                    // between, the loop retries with that fresher value, so no concurrent
                    // subscription is lost.
                    current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref permissionsChanged, combined, original);
                }
                while ((object)current != (object)original);
            }

            remove
            {
                // Same lock-free retry pattern as add, with the new handler built from the
                // snapshot and the value being removed.
                System.EventHandler current = permissionsChanged;
                System.EventHandler original;
                do
                {
                    original = current;
                    System.EventHandler reduced = (System.EventHandler)InstanceHolder0312.Invoke( original, value );
                    current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref permissionsChanged, reduced, original);
                }
                while ((object)current != (object)original);
            }
        }

        void OnPermissionsChanged()
        {	System.EventHandler handler = permissionsChanged;
          if (handler != null)
          {	ProgressMarker137.Call( handler, this, Holder037.Invoke() ); }	}

        /// <summary>
        /// IsFeaturePermitted allows everything while operatorType is null. Once a type is set, a
        /// null predicate denies, and a non-null one is evaluated against a value taken from
        /// operatorType.
        /// </summary>
        public PermissionsSummary TypePermissionsSummary { get { return typePermissionsSummary; } internal set { typePermissionsSummary = value; } } PermissionsSummary typePermissionsSummary; public bool IsFeaturePermitted(System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> predicate)
        {	if (operatorType == null)
            return true;
          return predicate != null && Holder110.Call(predicate, SingletonHolder077.Call( operatorType ));	}

        /// <summary>
        /// The summary is built and applied before operatorType is assigned, so IsFeaturePermitted
        /// keeps using the previous operator type until the last line runs.
        /// </summary>
        internal void SetOperator(IXLAVO.Integriti.DbObjects.Operator op)
        {
            var permissionsSummary = new PermissionsSummary( WillowDepot.Call( op ) );
            InstanceHolder005.Invoke( this, permissionsSummary );
            operatorType = WillowDepot.Call( op );
        }    }

    internal class EmbeddedAssemblyLoader
    {
        static readonly System.Reflection.Assembly embeddedAssembly;

        /// <summary>
        /// Both resolve handlers are registered before embeddedAssembly is assigned. While that
        /// field is still null, ResolveFromEmbedded returns null. Initialize has an empty body;
        /// calling it only makes the runtime run this static constructor, which happens once per
        /// domain.
        /// </summary>
        static EmbeddedAssemblyLoader()
        {
            Holder1422.Call( ProgressMarker110.Invoke(), ResolveFromEmbedded );
            BirchHolder.Call( ProgressMarker110.Invoke(), ResolveFromResources );
            var assembly = SingletonHolder1112.Invoke();
            var resourceName = GetResourceName( assembly );
            embeddedAssembly = KestrelRegistry.Invoke( resourceName );
        }	public EmbeddedAssemblyLoader(){}      internal static void Initialize(){} static System.Reflection.Assembly ResolveFromResources(object sender, System.ResolveEventArgs args)
        {
            // Only a request whose name matches this assembly's resource name gets a result: the
            // resource stream is decrypted into bytes and an assembly is built from them. Any
            // other request gets null, leaving it to other handlers.
            var assembly = SingletonHolder1112.Invoke();
            var resourceName = GetResourceName( assembly );
            if (Holder1232.Call( ProgressMarker138.Call( args ), resourceName ))
            {
                var stream = InstanceHolder012.Call( assembly, resourceName );
                var bytes = ResourceDecryptor.DecryptResourceSafe( 97L, stream );
                return SingletonHolder001.Invoke( bytes );
            }
            return null;
        }

        static string GetResourceName(System.Reflection.Assembly assembly)
        {
            var name = SingletonHolder312.Call( assembly );
            var commaIndex = InstanceHolder048.Call( name, ',' );
            if (commaIndex >= 0) name = InstanceHolder037.Call( name, 0, commaIndex );
            return InstanceHolder1192.Invoke( name, '&', '&' );
        }

        /// <summary>
        /// Returns embeddedAssembly when any name it reports matches the requested name; otherwise,
        /// and whenever embeddedAssembly is null, the result is null.
        /// </summary>
        static System.Reflection.Assembly ResolveFromEmbedded(object sender, System.ResolveEventArgs args)
        {	if (embeddedAssembly != null)
          {	foreach (var name in SingletonHolder007.Call( embeddedAssembly ))	if (Holder1212.Invoke( name, ProgressMarker138.Call( args ) )) return embeddedAssembly;	return null; }	else return embeddedAssembly;	}
    }    public  class RemotePersistenceContext : IXLAVO.ORM.Entity.IPersistenceContext
    {
        readonly IXLAVO.Integriti.SharedTypes.RPCInterfaces.IRemotePersistenceContextProxy proxy;
        /// <summary>
        /// Public and shared by LoadStub and ResolveReference, which look up and store entities
        /// keyed by entity type and id.
        /// </summary>
        public IXLAVO.ORM.Engine.WeakReferenceCache referenceCache = new IXLAVO.ORM.Engine.WeakReferenceCache();

        public RemotePersistenceContext(IXLAVO.Integriti.SharedTypes.RPCInterfaces.IRemotePersistenceContextProxy proxy)
        {
            this.proxy = proxy;
        }        public object LoadReference(System.Type entityType, string propertyName, object parentId)
        {
            // clog is created with the entity type, property and parent id as arguments. The
            // finally block releases it even when the proxy call throws.
            var clog = SingletonHolder14.Invoke( IXLAVO.Logging.LogLevel.DEBUG, ResourceStrings.ReadString( 1), entityType, propertyName, parentId );
            try
            {
                SingletonHolder432.Call( clog, 300);
                TundraCatalog.Call( clog, 1000);
                // The proxy result is not returned directly; it first goes through
                // ResolveReferences with this context.
                return ResolveReferences( this, ProgressMarker048.Call( proxy, entityType, propertyName, parentId ) );
            }
            finally
            {
                if (clog != null) InstanceHolder044.Call( clog );
            }
        }

        public void LoadStub(object stub)
        {
            // Type and id are read from the stub itself; they key both the cache lookup and the
            // proxy load.
            var entityType = InstanceHolder102.Call( stub );
            var id = Holder1332.Invoke( stub );
            var clog = SingletonHolder14.Invoke( IXLAVO.Logging.LogLevel.DEBUG, ResourceStrings.ReadString( 167), entityType, id );
            try
            {
                SingletonHolder432.Call( clog, 300);
                TundraCatalog.Call( clog, 1000);
                var loaded = InstanceHolder074.Call( referenceCache, entityType, id );
                if (loaded != null)
                {	Holder1062.Call( clog, ResourceStrings.ReadString( 290) );	}

                // The proxy is queried only when the cache lookup returned null.
                loaded = loaded ?? ProgressMarker133.Call( proxy, entityType, id );
                // When neither the cache nor the proxy yields an entity, the stub is left
                // unchanged and the method returns after logging.
                if (loaded == null)
                {	Holder1062.Call( clog, ResourceStrings.ReadString( 329) );return;	}

                // The loaded entity is applied to the stub, and the stub, not the loaded object,
                // is then resolved.
                SingletonHolder392.Invoke( stub, loaded );
                ResolveReferences( this, stub );
            }
            finally
            {	if (clog != null) InstanceHolder044.Call( clog );}
        }

        /// <summary>
        /// A null value is returned unchanged. For an IList, each element is resolved in place, and
        /// a slot is written back only when the resolved object differs from the original. Any
        /// other value is resolved as a single entity. skipCache is passed through to every
        /// element.
        /// </summary>
        public static object ResolveReferences(RemotePersistenceContext context, object value, bool skipCache = false)
        {
            if (value == null)
                return value;
            var asList = value as System.Collections.IList;
            if (asList != null)
            {
                for (int index = 0; index < Holder136.Call( asList); index++)
                {
                    object item = Holder0122.Call( asList, index);
                    object resolved = ResolveReference( context, item, skipCache );
                    if (item != resolved)
                        SingletonHolder100.Call( asList, index, resolved );
                }
            }
            else
                value = ResolveReference( context, value, skipCache );
            return value;
        }

        static object ResolveReference(RemotePersistenceContext context, object entity, bool skipCache = false)
        {
            var cached= InstanceHolder074.Call( context.referenceCache, InstanceHolder102.Call( entity ), Holder1332.Invoke( entity ));
            // The context is handed to the entity before the cache-store decision.
            SingletonHolder252.Invoke( entity, context );
            // The entity is stored under its type and id unless SingletonHolder104 reports true
            // for it or the caller asked to skip the cache.
            if (!SingletonHolder104.Invoke( entity ) && !skipCache)
            	InstanceHolder118.Call( context.referenceCache, InstanceHolder102.Call( entity ), Holder1332.Invoke( entity ), entity );
            return entity;
        }    }
    internal class QueryBase : IXLAVO.ORM.IQuery
    {
        protected IXLAVO.ORM.Criteria.QParams QueryParameters;
        protected System.Type EntityType;
        protected DbObjectGetter Provider;

        internal QueryBase(System.Type entityType, DbObjectGetter provider, IXLAVO.ORM.Criteria.QParams queryParameters = null)
        {
            EntityType = entityType;
            Provider = provider;
            // When no parameters are given, a fresh QParams for entityType is created, so
            // QueryParameters is never null.
            QueryParameters = queryParameters ?? new IXLAVO.ORM.Criteria.QParams( entityType );
        }        IXLAVO.ORM.IQuery IXLAVO.ORM.IQuery.Where(IXLAVO.ORM.Criteria.FilterExpression filter)
        {return ApplyFilter( filter );}

        /// <summary>
        /// Each Apply method changes the shared QueryParameters and returns this; the explicit
        /// IQuery implementations simply forward to them.
        /// </summary>
        public QueryBase ApplyFilter(IXLAVO.ORM.Criteria.FilterExpression filter)
        {
            InstanceHolder081.Call( QueryParameters, filter );
            return this;
        }        IXLAVO.ORM.IQuery IXLAVO.ORM.IQuery.OrderBy(string property, IXLAVO.ORM.SortOrder order)
        {return ApplyOrder( property, order );}

        protected QueryBase ApplyOrder(string property, IXLAVO.ORM.SortOrder order)
        {
            Holder051.Call( QueryParameters, property, order );
            return this;
        }        IXLAVO.ORM.IQuery IXLAVO.ORM.IQuery.OrderBy(IXLAVO.ORM.Criteria.SortExpression sort)
        {return ApplyOrder( sort );}

        protected QueryBase ApplyOrder(IXLAVO.ORM.Criteria.SortExpression sort)
        {
            ProgressMarker104.Call( QueryParameters, sort );
            return this;
        }

        IXLAVO.ORM.IQuery IXLAVO.ORM.IQuery.Join(string property, IXLAVO.ORM.Criteria.FilterExpression joinFilter, string alias)
        {	return ApplyJoin( property, joinFilter, alias );	} protected QueryBase ApplyJoin(string property, IXLAVO.ORM.Criteria.FilterExpression joinFilter, string alias)
        {
            SingletonHolder107.Call( QueryParameters, property, joinFilter, alias );
            return this;
        }        IXLAVO.ORM.IQuery IXLAVO.ORM.IQuery.Top(int count)
        {	return ApplyLimit( count );	}

        protected QueryBase ApplyLimit(int count)
        {
            SingletonHolder752.Call( QueryParameters, count );
            return this;
        }

        public IXLAVO.ORM.Criteria.QParams QParams { get { return QueryParameters; } }

        public System.Type Type { get { return EntityType; } }

        /// <summary>
        /// Both the getter and the setter throw.
        /// </summary>
        public int Timeout { get { throw Holder0672.Invoke(); } set { throw Holder0672.Invoke(); } }

        public int Count()
        {
            return Provider.CountMatching( QueryParameters );
        }

        public System.Collections.IList Project(params string[] toSelect)
        {
            return Provider.FetchListByFields( QueryParameters, toSelect );
        }

        public System.Collections.IList GroupBy(params IXLAVO.ORM.Criteria.QueryColumn[] groupColumns)
        {
            return Provider.FetchListByColumns( QueryParameters, groupColumns );
        }        System.Collections.IList IXLAVO.ORM.IQuery.List()
        {return Provider.FetchList( QueryParameters );}
        object IXLAVO.ORM.IQuery.FirstResult()
        {
            // Fetches with a limit of 1 and returns element 0, or null when the list is empty.
            var result = Provider.FetchList( SingletonHolder752.Call( QueryParameters, 1 ) );
            return Holder136.Call( result ) == 0 ? null : Holder0122.Call( result, 0 );
        }

        public void Unsupported()
        {
            throw Holder0672.Invoke();
        }
    }
    internal class TypedQuery<T> : QueryBase, IXLAVO.ORM.IQuery<T>
    {

        /// <summary>
        /// The entity type passed to the base class is derived from T's type handle. The casts in
        /// the methods below hold because each Apply method returns this, which is a
        /// TypedQuery&lt;T&gt;.
        /// </summary>
        internal TypedQuery( DbObjectGetter provider, IXLAVO.ORM.Criteria.QParams queryParameters = null ) : base(SingletonHolder009.Invoke(typeof( T ).TypeHandle), provider, queryParameters ) { }        IXLAVO.ORM.IQuery<T> IXLAVO.ORM.IQuery<T>.Where(IXLAVO.ORM.Criteria.FilterExpression filter)
        {return (IXLAVO.ORM.IQuery<T>)this.ApplyFilter( filter );}

        IXLAVO.ORM.IQuery<T> IXLAVO.ORM.IQuery<T>.OrderBy(string property, IXLAVO.ORM.SortOrder order)
        {return (IXLAVO.ORM.IQuery<T>)this.ApplyOrder( property, order );}

        IXLAVO.ORM.IQuery<T> IXLAVO.ORM.IQuery<T>.OrderBy(IXLAVO.ORM.Criteria.SortExpression sort)
        {return (IXLAVO.ORM.IQuery<T>)this.ApplyOrder( sort );}

        IXLAVO.ORM.IQuery<T> IXLAVO.ORM.IQuery<T>.Join(string property, IXLAVO.ORM.Criteria.FilterExpression joinFilter, string alias)
        {return (IXLAVO.ORM.IQuery<T>)this.ApplyJoin( property, joinFilter, alias );}

        IXLAVO.ORM.IQuery<T> IXLAVO.ORM.IQuery<T>.Top(int count)
        {return (IXLAVO.ORM.IQuery<T>)this.ApplyLimit( count );}

        /// <summary>
        /// FirstOrDefault gives default(T) when the limited typed list is empty.
        /// </summary>
        T IXLAVO.ORM.IQuery<T>.FirstResult()
        {return System.Linq.Enumerable.FirstOrDefault<T>( (System.Collections.Generic.IEnumerable<T>)this.Provider.FetchTypedList<T>( SingletonHolder752.Call( this.QueryParameters, 1 ) ) );}

        System.Collections.Generic.List<T> IXLAVO.ORM.IQuery<T>.List()
        {return this.Provider.FetchTypedList<T>( this.QueryParameters );}
    }}
