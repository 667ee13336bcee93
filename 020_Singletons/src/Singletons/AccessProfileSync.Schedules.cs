/*
 * Builds AccessProfileSync.AccessSchedule objects from an EntityRecord and adds one Change per
 * time-period cache entry to a ChangeSet. ObjectCache instances collect the objects touched along
 * the way. SyncChanges walks the time-period cache and, for each entry, either records a flagged
 * Change with no target object or calls BuildSchedule. BuildSchedule hands off to
 * CollectTimePeriods or CollectHolidays depending on the entity type. Both collectors branch on
 * record.Flags: zero reads objects from the live group or time period, while nonzero works from
 * ids already held in elevatorService's id maps and then calls into those maps with the record's
 * key.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        /* METHODS AND RELATED */

        private AccessProfileSync.AccessSchedule BuildSchedule(ISession session, EntityType entityType, EntityRecord record, ObjectCache timePeriodCache, ObjectCache holidayCache)
        {
            // The schedule comes back empty when entityType is neither TimePeriod nor Holiday,
            // because neither branch runs.
            AccessProfileSync.AccessSchedule schedule = new AccessProfileSync.AccessSchedule();

            if (entityType == EntityType.TimePeriod)
            {
                foreach (DBObject item in CollectTimePeriods(session, record))
                {
                    // Every collected object is cached under the long key from
                    // SingletonHolder1365, even one that is not a TimePeriod; only objects matched
                    // by the switch below reach the schedule.
                    timePeriodCache.AddOrUpdate((long)SingletonHolder1365.Invoke(item), item);

                    switch (item)
                    {
                        case TimePeriod timePeriod:
                            StaticHolder089.Invoke(schedule, timePeriod);
                            break;
                    }
                }
            }
            else if (entityType == EntityType.Holiday)
            {
                foreach (DBObject item in CollectHolidays(record))
                {
                    holidayCache.AddOrUpdate((long)SingletonHolder1365.Invoke(item), item);

                    switch (item)
                    {
                        case Holiday holiday:
                            // Holidays go to the object InstanceHolder12315 returns for the
                            // schedule, not to the schedule itself as time periods do.
                            DefaultHolder102.Invoke(InstanceHolder12315.Invoke(schedule), holiday);
                            break;
                    }
                }
            }

            return schedule;
        }

        private List<DBObject> CollectTimePeriods(ISession session, EntityRecord record)
        {
            List<DBObject> result = SentinelHolder006.Call();

            PermissionGroup group = SingletonHolder322.Invoke(record) as PermissionGroup;
            long existingId = default;
            // found reports whether the StaticHolder084 map holds an id for the record's key;
            // existingId starts at 0 and keeps that value unless the call writes it.
            bool found = SingletonHolder0416.Invoke(StaticHolder084.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record), ref existingId);
            HashSet<long> linkedIds = default;

            // With zero flags the time period is resolved from the group and the service settings;
            // with nonzero flags only the id already held for the record is used.
            if (record.Flags == 0)
            {
                // When this check on the settings value passes, nothing is collected and only a
                // warning is logged.
                if (!InstanceHolder0484.Call(Sentinel31.Invoke(elevatorService.ServiceSettings)))
                {
                    TimePeriod timePeriod = InstanceHolder10713.Invoke(InstanceHolder75.Invoke(group), Sentinel31.Invoke(elevatorService.ServiceSettings)) as TimePeriod;

                    if (timePeriod != null)
                    {
                        // The result gets the session's copy, loaded by the period's id, rather
                        // than the object returned from the group.
                        TimePeriod storedTimePeriod = session.GetObject<TimePeriod>(EntityIdProvider.Invoke(timePeriod));

                        if (found)
                        {
                            // With existingId 7 and a resolved period with id 9, the result is
                            // Singleton122(7) followed by the stored period 9; if the id is 7,
                            // only the stored period is added.
                            if (EntityIdProvider.Invoke(timePeriod) != existingId)
                            {
                                SingletonHolder0936.Invoke(result, Singleton122.Call(existingId));
                            }
                        }

                        SingletonHolder0936.Invoke(result, storedTimePeriod);
                    }
                }
                else
                {
                    Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(254895));
                }
            }
            else
            {
                if (found)
                {
                    // SharedHolder037 receives the record's key only when the lookup by existingId
                    // in the SharedInstanceHolderAG map succeeds.
                    if (SingletonHolder873.Invoke(SharedInstanceHolderAG.Invoke(SingletonHolder69.Invoke(elevatorService)), existingId, ref linkedIds))
                    {
                        SharedHolder037.Invoke(linkedIds, SharedHolder087.Invoke(record));
                    }

                    SingletonHolder0936.Invoke(result, Singleton122.Call(existingId));
                }

                // This runs whether or not found was true, and only after the lookups above have
                // read the map.
                LiftHolder104.Invoke(StaticHolder084.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record));
            }

            return result;
        }

        private List<DBObject> CollectHolidays(EntityRecord record)
        {
            TimePeriod timePeriod = SingletonHolder322.Invoke(record) as TimePeriod;

            // The name is used only in log messages below.
            string name = timePeriod != null ? InstanceHolder097.Invoke(timePeriod) : null;

            if (name == null)
            {
                // With no time period or no name, a label is formatted from the record's key
                // instead.
                name = Sentinel1112.Call(ResourceStrings.FromMilliseconds(254501), InstanceHolder0349.Call(InstanceHolder0256.Call(SharedHolder087.Invoke(record))), InstanceHolder1337.Call(SharedHolder087.Invoke(record)));
            }

            HashSet<long> holidayIds = default;
            bool found = SingletonHolder873.Invoke(DefaultHolder070.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record), ref holidayIds);

            List<DBObject> result = SentinelHolder006.Call();

            Log.Write(LogLevel.Debug, TokenHolder084.Call(ResourceStrings.FromMilliseconds(255141), name, ResourceStrings.FromMilliseconds(10862)));

            // When no ids are stored, zero flags return the time period's current holidays, and
            // nonzero flags return an empty list.
            if (!found)
            {
                Log.Write(LogLevel.Debug, TokenHolder084.Call(ResourceStrings.FromMilliseconds(255262), name, ResourceStrings.FromMilliseconds(10862)));

                if (record.Flags == 0)
                {
                    GraniteToken.Invoke(result, Sentinel010.Invoke(timePeriod));
                }

                return result;
            }

            HashSet<long> linkedIds = default;

            // Nonzero flags: each stored holiday id adds a Singleton122 entry. After the loop, the
            // record's key goes to StaticHolder132 on the same DefaultHolder070 map that the
            // lookup used.
            if (record.Flags != 0)
            {
                Log.Write(LogLevel.Debug, TokenHolder084.Call(ResourceStrings.FromMilliseconds(255398), name, ResourceStrings.FromMilliseconds(255471)));

                if (found)
                {
                    foreach (long holidayId in holidayIds)
                    {
                        if (SingletonHolder873.Invoke(SingletonHolder03711.Invoke(SingletonHolder69.Invoke(elevatorService)), holidayId, ref linkedIds))
                        {
                            SharedHolder037.Invoke(linkedIds, SharedHolder087.Invoke(record));
                        }

                        SingletonHolder0936.Invoke(result, Singleton122.Call(holidayId));
                    }
                }

                StaticHolder132.Invoke(DefaultHolder070.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record));

                return result;
            }

            Log.Write(LogLevel.Debug, TokenHolder084.Call(ResourceStrings.FromMilliseconds(255398), name, ResourceStrings.FromMilliseconds(255532)));

            // SharedHolder037 works on this copy, so the holidayIds set from the lookup is not
            // changed.
            HashSet<long> remainingIds = new HashSet<long>(holidayIds);

            foreach (Holiday holiday in Sentinel010.Invoke(timePeriod))
            {
                SharedHolder037.Invoke(remainingIds, EntityIdProvider.Invoke(holiday));
            }

            // The result lists the current holidays first and then one Singleton122 entry for each
            // id left in remainingIds.
            GraniteToken.Invoke(result, Sentinel010.Invoke(timePeriod));

            HashSet<long> remainingLinkedIds = default;

            foreach (long holidayId in remainingIds)
            {
                if (SingletonHolder873.Invoke(SingletonHolder03711.Invoke(SingletonHolder69.Invoke(elevatorService)), holidayId, ref remainingLinkedIds))
                {
                    SharedHolder037.Invoke(remainingLinkedIds, SharedHolder087.Invoke(record));
                }

                SingletonHolder0936.Invoke(result, Singleton122.Call(holidayId));
            }

            return result;
        }

        private void SyncChanges(ISession session, ObjectCache timePeriodCache, ObjectCache holidayCache, ChangeSet changeSet)
        {
            // linkedIds is reused by reference across every loop iteration.
            HashSet<long> linkedIds = default;

            foreach (KeyValuePair<long, DBObject> pair in timePeriodCache.Objects)
            {
                // Each entry has its own try, so a failing entry is logged and the loop moves on
                // to the next one.
                try
                {
                    EntityRecord record = EntityRecord.Create(pair.Value);

                    switch (pair.Value)
                    {
                        case DeletedEntity _:
                            {
                                StaticHolder132.Invoke(SharedInstanceHolderAG.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record));

                                Change deletion = Change.Create(record, null);

                                deletion.Flags |= OptionFlags.Alpha;
                                // The record gets the flag before CollectHolidays runs, so that
                                // call takes its nonzero-flag path and works from stored ids.
                                record.Flags |= OptionFlags.Alpha;

                                InstanceHolder1303.Invoke(SentinelHolder086.Invoke(changeSet), deletion);

                                // Within this loop only holidayCache is written, by
                                // CollectHolidays here and by BuildSchedule with
                                // EntityType.Holiday, so the timePeriodCache being enumerated is
                                // left unchanged.
                                foreach (DBObject holiday in CollectHolidays(record))
                                {
                                    holidayCache.AddOrUpdate((long)SingletonHolder1365.Invoke(holiday), holiday);
                                }
                                break;
                            }
                        default:
                            {
                                // The short-circuit matters: Any runs only after a successful
                                // lookup, so linkedIds is never read after a failed one.
                                if (!SingletonHolder873.Invoke(SharedInstanceHolderAG.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record), ref linkedIds) || !Enumerable.Any(linkedIds))
                                {
                                    StaticHolder132.Invoke(SharedInstanceHolderAG.Invoke(SingletonHolder69.Invoke(elevatorService)), SharedHolder087.Invoke(record));

                                    Change removal = Change.Create(record, null);

                                    removal.Flags |= OptionFlags.Delta;
                                    // As in the deletion case, the record is flagged before
                                    // CollectHolidays so that it takes the nonzero-flag path.
                                    record.Flags |= OptionFlags.Delta;

                                    InstanceHolder1303.Invoke(SentinelHolder086.Invoke(changeSet), removal);

                                    foreach (DBObject holiday in CollectHolidays(record))
                                    {
                                        holidayCache.AddOrUpdate((long)SingletonHolder1365.Invoke(holiday), holiday);
                                    }
                                    break;
                                }

                                // EntityType.Holiday sends BuildSchedule through CollectHolidays;
                                // the holidays it finds are cached in holidayCache and added to
                                // the schedule.
                                AccessProfileSync.AccessSchedule schedule = BuildSchedule(session, EntityType.Holiday, record, timePeriodCache, holidayCache);

                                // Unlike the two flagged cases, this Change pairs the record with
                                // the converted entity built from the schedule.
                                InstanceHolder1303.Invoke(SentinelHolder086.Invoke(changeSet), Change.Create(record, ConvertEntity(record, schedule)));

                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    Entity entity = pair.Value as Entity;

                    string name = entity != null ? InstanceHolder097.Invoke(entity) : null;

                    if (name == null)
                    {
                        // When the entry is not an Entity or has no name, the label is formatted
                        // from pair.Key, the same way CollectHolidays formats one from the record.
                        name = Sentinel1112.Call(ResourceStrings.FromMilliseconds(254501), InstanceHolder0349.Call(InstanceHolder0256.Call(pair.Key)), InstanceHolder1337.Call(pair.Key));
                    }

                    SingletonHolder01312.Call(LogLevel.Error, ex, TokenHolder084.Call(ResourceStrings.FromMilliseconds(255625), name, ResourceStrings.FromMilliseconds(255769)));
                }
            }
        }
    }
}
