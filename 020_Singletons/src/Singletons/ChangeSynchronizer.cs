/*
 * Keeps stored cross-reference rows (XRef) in step with entity changes and deletes. SyncChange
 * invalidates the changed entity's UID, reloads the entity, collects its references with
 * ReferenceCollector and saves them through the dialect in batches. SyncDelete queries the rows
 * whose PID and PUID match the deleted entity. It then loads each referencing entity once, walks
 * the row's property path to clear the matching reference, saves changed entities and finally
 * invalidates the deleted UID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Logging;

namespace Singletons
{
	static class ChangeSynchronizer
	{
		internal static void SyncChange(ISession session, EntityChange entityChange)
		{
			object id = entityChange.ID;

			// A SurrogateIdentity is unwrapped so that logging and InvalidateUID get its inner ID,
			// while GetObject below still receives the original entityChange.ID.
			if (id is SurrogateIdentity)
				id = ((SurrogateIdentity)id).ID;

			var typeInfo = session.ServerCommon().LookUpORMInfo(entityChange.Type);

			// Types that ReferenceCollector does not accept, and types whose UID is 0, return here
			// before any logging or database work.
			if (!ReferenceCollector.IsReferenceType(typeInfo.Type) || typeInfo.UID == 0)
				return;

			var log = IXLAVO.Logging.Log.Logger.Debug(6429, null, typeInfo.Type.AssemblyQualifiedName, id.ToString());

			try
			{
				log.WriteEntry(350);

				session.ToDialect().InvalidateUID(session, entityChange.Type, id);

				var entity = session.GetObject(typeInfo.Type, entityChange.ID) as DBObject;

				var collector = new ReferenceCollector(session, entity);
				var codes = collector.Collect();

				log.ToDebugLog(6518, codes.Count);

				var cacheSw = Stopwatch.StartNew();

				// Codes are saved in the groups that Misc.SplitList builds with a size of 400, so
				// each SaveCrossReferences call receives one group.
				foreach (var newCodes in Misc.SplitList(codes, 400))
				{
					TryCreateCodesInDB(session, newCodes);
				}

				log.ToDebugLog(6541, cacheSw.Elapsed.TotalSeconds);
			}
			finally
			{
				// The null check lets the finally block run even if no logger entry was created.
				log?.Dispose();
			}
		}

		/// <summary>
		/// An empty group returns without calling SaveCrossReferences.
		/// </summary>
		static void TryCreateCodesInDB(ISession session, List<XRef> codes)
		{
			if (codes.Count == 0)
				return;

			session.ToDialect().SaveCrossReferences(session, codes);
		}

		internal static void SyncDelete(ISession session, EntityDelete entityChange)
		{
			if (!ReferenceCollector.IsReferenceType(session.ServerCommon().GetTypeFromAssemblyQualifiedName(entityChange.Type))) return;
			using (var log = IXLAVO.Logging.Log.Logger.Debug(6572, null, entityChange.Type, entityChange.ID.ToString()))
			{
				log.WriteEntry(350);
				var codes = session.CreateQuery<XRef>()
					.Where(IXLAVO.ORM.Filter.Equal("PID", entityChange.Type) && IXLAVO.ORM.Filter.Equal("PUID", entityChange.ID))
					.OrderBy("Sequence").OrderBy(ResourceStrings.FromMilliseconds(6688)).ToList();

				// Keyed by CType and CUID, so a parent that several rows point from is loaded and
				// updated only once. Null results are cached too, so a missing parent is not
				// looked up again.
				var entitiesCache = new Dictionary<TypedIdentifier, DBObject>();

				log.ToDebugLog(6701, codes.Count);

				foreach (var xRef in codes)
				{
					// Rows without a CUID have no parent to edit and are skipped.
					if (xRef.CUID == null) continue;
					var key = TypedIdentifier.New(xRef.CType, xRef.CUID);
					DBObject parent;
					if (!entitiesCache.TryGetValue(key, out parent))
					{
						parent = (DBObject)session.GetObject(session.ServerCommon().GetTypeFromAssemblyQualifiedName(xRef.CType), xRef.CUID);
						if (parent != null)
							parent.Dispose();
						entitiesCache.Add(key, parent);
					}
					if (parent == null) continue;
					var typeInfo = parent.GetORMTypeInfo();
					// PropertyName is a dot-separated path, and empty segments are dropped, so
					// "A..B" becomes ["A", "B"].
					var path = xRef.PropertyName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

					RemoveXRef(parent, typeInfo, path, xRef);
				}

				foreach (var entity in entitiesCache.Values.Where(x => x != null))
				{
					session.UpdateIfChanged(entity);
				}
			}

			// Runs after the using block has closed, so the UID is invalidated only after every
			// parent has been updated.
			session.ToDialect().InvalidateUID(session, entityChange.Type, entityChange.ID);
		}

		/// <summary>
		/// Follows the first path segment and recurses with the rest, descending into a single
		/// DBObject value or into each item of a simple collection. Other property kinds and null
		/// values stop the walk, and the last segment is handed to TryRemoveXRef.
		/// </summary>
		static void RemoveXRef(DBObject parent, ORMTypeInfo parentType, string[] path, XRef xref)
		{
			if (path.Length == 0) return;

			if (path.Length == 1)
			{
				TryRemoveXRef(parent, parentType.GetProperty(path[0]), xref);
				return;
			}

			var property = parentType.GetProperty(path[0]);

			switch (property.Type)
			{
				case CollectionType.NotSpecified:
					var nonCollection = property.GetValue(parent) as DBObject;
					if (nonCollection == null) break;

					RemoveXRef(nonCollection, nonCollection.GetORMTypeInfo(), path.Skip(1).ToArray(), xref);
					break;
				case CollectionType.SimpleCollection:
					var collection = property.GetValue(parent) as System.Collections.IEnumerable;
					if (collection == null) break;

					foreach (var item in collection)
					{
						var db = (DBObject)item;
						RemoveXRef(db, db.GetORMTypeInfo(), path.Skip(1).ToArray(), xref);
					}
					break;
			}
		}

		/// <summary>
		/// Unknown and mirrored properties are left alone. A single reference is set to null when
		/// its AssemblyQualifiedName equals TUID and its ID SqlValue equals TID. For collections, a
		/// copy without the matching items is built, and it is assigned only when the count
		/// differs, so unaffected collections are not replaced.
		/// </summary>
		static void TryRemoveXRef(DBObject parent, ORMPropertyInfo orPropertyInfo, XRef xref)
		{
			if (orPropertyInfo == null) return;

			if (orPropertyInfo.IsMirrored) return;

			switch (orPropertyInfo.Type)
			{

				case CollectionType.NotSpecified:
					var nonCollection = orPropertyInfo.GetValue(parent) as DBObject;
					if (nonCollection != null && nonCollection.GetType().AssemblyQualifiedName == xref.TUID)
					{
						if (nonCollection.ID.SqlValue.Equals(xref.TID))
							orPropertyInfo.SetValue(parent, null);
					}
					break;

				case CollectionType.SimpleCollection:
					var collection = (System.Collections.IList)orPropertyInfo.CreateCollection();
					var collection1 = (System.Collections.IList)orPropertyInfo.GetValue(parent);


					foreach (var item in collection1)
					{
						var dbObject = (DBObject)item;
						if (dbObject.GetType().AssemblyQualifiedName != xref.TUID || !dbObject.ID.SqlValue.Equals(xref.TID))
							collection.Add(dbObject);
					}

					if (collection.Count != collection1.Count)
						orPropertyInfo.SetValue(parent, collection);
					break;
			}
		}

	}
}
