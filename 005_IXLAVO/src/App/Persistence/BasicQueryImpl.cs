/*
 * Runs entity queries by handing stored query parameters to a PersistenceContext supplied at
 * construction, and adds identity-based paging on top. EntityQueryBase covers count, first result,
 * full list, projection and grouping, each a single call on that context. PagedIdentityQuery works
 * in two phases. LoadIdentities fetches only the matching identities and keeps them on the
 * instance. LoadRange later slices that list, loads the full entities for the slice by primary key
 * on a fresh session, and restores the slice's order. LoadIdentities must run before IndexOf or
 * any range load, because the identity list is null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Session;

namespace App.Persistence
{
    internal class EntityQueryBase : BasicQueryImpl
    {
        protected MappingManager Mappings;
        protected IDBDriver Driver;
        protected DBSession Session;
        protected EntityMapping EntityMap;
        protected PersistenceContext Executor;
        internal EntityQueryBase(Type entityType, MappingManager mappingManager, IDBDriver driver, DBSession session, PersistenceContext context, QParams qparams = null)
            : base(entityType)
        {
            // When no parameters are passed, a fresh QParams for the entity type is built, so
            // every later call has parameters to work with.
            m_qparams = qparams ?? new QParams(entityType);
            m_entityType = entityType;
            Mappings = mappingManager;
            Driver = driver;
            Session = session;
            // Resolved once here; LoadRange reads the primary key property name from it.
            EntityMap = Mappings.GetEntityMapping(m_entityType);
            Executor = context;
        }

        public override int Count()
        {
            return Executor.GetCount(m_qparams);
        }

        public override object FirstResult()
        {
            List<object> results = new List<object>();
            // Limits the load to a single row by setting Top on this instance's stored parameters.
            m_qparams.Top(1);
            Executor.LoadCollection(m_qparams, results);
            if (results.Count > 0)
            {
                return results[0];
            }
            // No matching row yields null rather than an exception.
            return null;
        }

        public override IList List(IList results)
        {
            // The caller's list is filled in place and the same list is returned.
            Executor.LoadCollection(m_qparams, results);
            return results;
        }

        public override IList Project(params string[] toSelect)
        {
            ArrayList ret = new ArrayList();
            Executor.GetProjection(toSelect, m_qparams, ret);
            return ret;
        }

        public override IList GroupBy(params QueryColumn[] groupColumns)
        {
            ArrayList ret = new ArrayList();
            Executor.GetGrouping(groupColumns, m_qparams, ret);
            return ret;
        }
    }

    internal class PagedIdentityQuery : EntityQueryBase, IPagedQuery
    {
        /// <summary>
        /// Null until LoadIdentities runs; afterwards it is the ordered snapshot that IndexOf and
        /// LoadRange read.
        /// </summary>
        ArrayList m_identities;
        internal PagedIdentityQuery(Type entityType, MappingManager mappingManager, IDBDriver driver, DBSession session, PersistenceContext context, QParams qparams = null)
            : base(entityType, mappingManager, driver, session, context, qparams)
        {
        }

        public IList Identities
        {
            get
            {
                return m_identities;
            }
        }

        public int LoadIdentities()
        {
            ArrayList results = new ArrayList();
            // Opens its own session from the same ConnectionManager rather than using Session. The
            // three usings dispose the context, the read-uncommitted transaction and the session
            // in reverse order.
            using (DBSession dbSession = new DBSession(Session.ConnectionManager))
            using (dbSession.BeginTransaction(IsolationLevel.ReadUncommitted))
            using (PersistenceContext repository = new PersistenceContext(Mappings, dbSession))
            {
                repository.GetIdentities(m_qparams, results);
            }
            // The previous snapshot is replaced only after the load has completed.
            m_identities = results;
            return results.Count;
        }

        public int IndexOf(object id)
        {
            return m_identities.IndexOf(id);
        }

        protected IList LoadRange(int startIndex, int count, IList results)
        {
            // An empty snapshot, or a start at or past its end, returns the caller's list
            // unchanged.
            if (startIndex >= m_identities.Count || m_identities.Count == 0)
            {
                return results;
            }
            // The count is clipped to what remains. For example, with 10 identities, startIndex 8
            // and count 5, Math.Min(5, 2) gives 2, so the identities at 8 and 9 are loaded.
            ArrayList idsToLoad = m_identities.GetRange(startIndex, Math.Min(count, m_identities.Count - startIndex));
            if (idsToLoad.Count == 0)
            {
                return results;
            }
            // Selects the slice's rows by matching the primary key against the sliced identities.
            FilterExpression filter = new PropertyExpression(EntityMap.PrimaryKey.PropertyName, OperatorType.AnyOf, idsToLoad);
            using (DBSession dbSession = new DBSession(Session.ConnectionManager))
            using (dbSession.BeginTransaction(IsolationLevel.ReadUncommitted))
            using (PersistenceContext repository = new PersistenceContext(Mappings, dbSession))
            {
                // Uses a new QParams carrying only the key filter; the order comes from the
                // identity list, not from the database.
                repository.LoadCollection(new QParams(Type).Where(filter), results);
            }
            // Maps each identity to its position in the slice. Add throws if the same identity
            // appears twice in the slice.
            Dictionary<object, int> indexLookup = new Dictionary<object, int>();
            for(int i=0;i<idsToLoad.Count;i++)
            {
                indexLookup.Add(idsToLoad[i], i);
            }
            // Sorts the caller's list in place through an ArrayList adapter. The comparer
            // subtracts positions, so identities at positions 0 and 1 give -1 and keep their
            // order. Each loaded item must be a DBObject whose identity is in the lookup.
            ArrayList.Adapter(results).Sort(
                new IXLAVO.Util.ComparerDelegateAdapter<DBObject>(
                    (i, j) => indexLookup[i.GetIdentity()] - indexLookup[j.GetIdentity()]));
            return results;
        }

        IList IPagedQuery.GetRange(int startIndex, int count)
        {
            // The new list is presized to the requested count.
            return LoadRange(startIndex, count, new List<object>(count));
        }

        IPagedQuery IPagedQuery.Where(FilterExpression filter)
        {
            return (IPagedQuery)Where(filter);
        }

        IPagedQuery IPagedQuery.OrderBy(string propertyName, SortOrder sortOrder)
        {
            return (IPagedQuery)OrderBy(propertyName, sortOrder);
        }

        IPagedQuery IPagedQuery.OrderBy(SortExpression sortExpression)
        {
            return (IPagedQuery)OrderBy(sortExpression);
        }

        IPagedQuery IPagedQuery.Join(string propertyName, FilterExpression joinFilter, string alias)
        {
            return (IPagedQuery)Join(propertyName, joinFilter, alias);
        }
    }
}
