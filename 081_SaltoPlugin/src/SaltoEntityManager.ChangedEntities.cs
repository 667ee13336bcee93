using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Gets a list of database entities which were changed after the provided version index
        /// </summary>
        /// <param name="lastVersionIndex">
        /// Entities which changed after this version index will be returned 
        /// </param>
        /// <returns>A list of database entities which were changed after the provided version index</returns>
        private List<IRowVersionedObject> GetChangedEntities(long lastVersionIndex)
        {
            // Stays empty when nothing changed after lastVersionIndex.
            var changedEntities = new List<IRowVersionedObject>();
            using (var session = api.CreateSession())
            {
                var entityTypes = RegisteredTypes.Select(x => x.EntityType()).ToList();
                //get all PastAndPresent entities (that are of the desired entity types) which changed since the provided index
                var modifiedEntities = 
                    session.Query<PastAndPresentEntities>().Where(
                        e => e.RowVersion > lastVersionIndex && entityTypes.Contains(e.TypeId)).OrderBy(x => x.RowVersion).Take(MaxRetryCount).ToList();

                //Process current entities changed since the lastVersionIndex
                foreach (var entityGrouping in modifiedEntities.Where(e => e.HistoryTypeID != 3).GroupBy(e => e.TypeId))
                {
                    // Change rows whose type has no case here are dropped without being fetched.
                    switch (entityGrouping.Key)
                    {
                        case EntityType.User:
                            // Each type is fetched with one query filtered by the group's IDs;
                            // records missing from the table add nothing.
                            changedEntities.AddRange(
                                session.Query<User>().Where(e => entityGrouping.Select(e2 => e2.ID).Contains(e.ID)));
                            break;
                        case EntityType.DoorList:
                            changedEntities.AddRange(
                                session.Query<DoorList>().Where(e => entityGrouping.Select(e2 => e2.ID).Contains(e.ID)));
                            break;
                        case EntityType.Door:
                            changedEntities.AddRange(
                                session.Query<Door>().Where(e => entityGrouping.Select(e2 => e2.ID).Contains(e.ID)));
                            break;
                        case EntityType.TimePeriod:
                            changedEntities.AddRange(
                                session.Query<TimePeriod>().Where(e => entityGrouping.Select(e2 => e2.ID).Contains(e.ID)));
                            break;
                        case EntityType.PermissionGroup:
                            changedEntities.AddRange(
                                session.Query<PermissionGroup>().Where(e => entityGrouping.Select(e2 => e2.ID).Contains(e.ID)));
                            break;
                    }
                }

                //Process Deleted entities changed since the lastVersionIndex
                foreach (var modifiedEntity in
                    modifiedEntities.Where(e => e.HistoryTypeID == 3))
                {
                    // Rows with HistoryTypeID 3 are handled only here, as markers carrying the
                    // type and ID, because their records are excluded from the live lookups above.
                    var delEnt = new DeletedEntity() { TypeData = modifiedEntity.TypeData };
                    delEnt.SetEntity(modifiedEntity.TypeId, modifiedEntity.ID);
                    changedEntities.Add(delEnt);
                }

                // Loads every door, not just the changed ones, so queuedIds is rebuilt from the
                // whole table on each call; doors with ParentID of zero or less are skipped.
                var dls = session.Query<Door>().ToList();
                queuedIds = dls.Where(x => x.ParentID > 0).Select(x => (long)x.ParentID).ToList();
            }
            // Change rows are read in version order, but each type's records are fetched in
            // separate queries and deletion markers are appended last, so the combined list is
            // re-sorted to restore overall version order for the sync.
            return changedEntities.OrderBy(x => x.RowVersion).ToList();
        }
    }
}
