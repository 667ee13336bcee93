/*
 * Keeps the entity dictionaries held by a ChangePublisher consistent with one another. SyncItems
 * applies a batch of changes in sorted order. It sends adds to ApplyEntity and every other
 * operation to RemoveEntity, and it logs and skips any change that throws. SyncAll then runs
 * pruning passes over the publisher's dictionaries: special-day ids inside validity-time spans,
 * then validity-time and access-zone ids inside access rights, then access-right ids inside
 * profiles. Each pass drops ids that have no matching dictionary key, logs them at trace level,
 * and replaces the id list only when something was dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

using Dto = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

namespace Singletons
{
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        private void SyncItems(IEnumerable<Change> changes, AccessProfileSync.ChangePublisher publisher)
        {
            // Changes are handled in SortKey order, not in the order given. Each change has its
            // own try block, so one failing change is logged and the loop goes on to the next.
            foreach (var change in changes.OrderBy(DelegateCache.HolidaySelectors.SortKey))
            {
                var entityType = change.EntityId.ToEntityType();

                try
                {
                    // Only Oper.Add applies an entity. Every other operation value falls to the
                    // default branch and removes it.
                    switch (change.Operation)
                    {
                        case Oper.Add:
                        {
                            this.ApplyEntity(change.EntityId, change.Entity, entityType, publisher);
                            break;
                        }

                        default:
                        {
                            this.RemoveEntity(change.EntityId, entityType, publisher);
                            break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The label is a fixed pair, so any operation other than Add is reported as
                    // Oper.DeletePermanent. The entity name joins the type and the id cast to int;
                    // for example, AccessZone with id 12 gives "AccessZone12".
                    var operationName = change.Operation == Oper.Add ? "Oper.Add" : "Oper.DeletePermanent";
                    var entityName = string.Concat(entityType, (int)change.EntityId);

                    // This also catches the NotSupportedException that ApplyEntity and
                    // RemoveEntity throw for unlisted entity types.
                    Log.WriteException(LogLevel.Error, exception, "Error Exporting, " + operationName + ", Entity: " + entityName + " : ");
                }
            }
        }

        private void SyncAll(AccessProfileSync.ChangePublisher publisher)
        {
            // Each pass mutates the publisher's entities in place and checks only whether ids
            // exist as dictionary keys.
            SyncValidityTimes(publisher);
            this.SyncAccessRights(publisher);
            SyncProfiles(publisher);
        }

        private void SyncAccessRights(AccessProfileSync.ChangePublisher publisher)
        {
            // Both checks rewrite the id lists on the access right object itself, not on a copy.
            foreach (Dto.AccessRight accessRight in publisher.AccessRightsDict.Values)
            {
                this.SyncAccessRightValidityTimes(accessRight, publisher);
                this.SyncAccessRightZones(accessRight, publisher);
            }
        }

        private void SyncAccessRightZones(Dto.AccessRight accessRight, AccessProfileSync.ChangePublisher publisher)
        {
            var changed = false;
            // validIds is a copy, so ids can be removed while the original sequence is enumerated.
            // missingIds is a set, so an id repeated in the list is logged once. AccessZoneIds
            // must be non-null, because ToList is called on it directly.
            var validIds = accessRight.AccessZoneIds.ToList();
            var missingIds = new HashSet<int>();
            foreach (int id in accessRight.AccessZoneIds)
            {
                if (!publisher.AccessZonesDict.ContainsKey(id))
                {
                    // List.Remove drops only the first occurrence, but the loop meets a duplicated
                    // id once per occurrence, so every copy goes. Example: [3, 7, 7, 9] with keys
                    // 3 and 9 yields [3, 9] and logs 7.
                    validIds.Remove(id);
                    missingIds.Add(id);
                    changed = true;
                }
            }

            if (changed)
            {
                if (missingIds.Any())
                {
                    Log.Write(LogLevel.Trace, "While validating " + accessRight?.ToString() + ", could not find Profiles IDs: " +
                        string.Join(", ", missingIds));
                }

                // The property is reassigned only when an id was dropped, so unchanged rights keep
                // their original list.
                accessRight.AccessZoneIds = validIds;
            }
        }

        /// <summary>
        /// Checks the validity time ids of an access right, not its
        /// doors.
        /// </summary>
        private void SyncAccessRightValidityTimes(Dto.AccessRight accessRight, AccessProfileSync.ChangePublisher publisher)
        {
            var changed = false;
            // Same pattern as the zone check, tested against ValidityTimesDict instead.
            // ValidityTimeIds must also be non-null.
            var validIds = accessRight.ValidityTimeIds.ToList();
            var missingIds = new HashSet<int>();
            foreach (int id in accessRight.ValidityTimeIds)
            {
                if (!publisher.ValidityTimesDict.ContainsKey(id))
                {
                    validIds.Remove(id);
                    missingIds.Add(id);
                    changed = true;
                }
            }

            if (changed)
            {
                if (missingIds.Any())
                {
                    Log.Write(LogLevel.Trace, "While validating " + accessRight?.ToString() + ", could not find Time Spans IDs: " +
                        string.Join(", ", missingIds));
                }

                accessRight.ValidityTimeIds = validIds;
            }
        }

        private static void SyncValidityTimes(AccessProfileSync.ChangePublisher publisher)
        {
            foreach (var validityTime in publisher.ValidityTimesDict.Values)
            {
                // Null or empty span lists and null or empty special-day lists are left untouched.
                if (validityTime.TimeSpans != null)
                {
                    if (validityTime.TimeSpans.Any())
                    {
                        foreach (var timespan in validityTime.TimeSpans)
                        {
                            if (timespan.SpecialDayIds != null)
                            {
                                if (timespan.SpecialDayIds.Any())
                                {
                                    var changed = false;
                                    var validIds = timespan.SpecialDayIds.ToList();
                                    // missingIds is a list here, so a missing id that repeats in
                                    // the span is logged once per occurrence.
                                    var missingIds = new List<int>();
                                    foreach (int id in timespan.SpecialDayIds)
                                    {
                                        // Only ids of 100 or more are looked up, and lower ids are
                                        // kept as they are. Example: [5, 120, 130] with only key
                                        // 130 present gives [5, 130] and logs 120.
                                        if (id >= 100)
                                        {
                                            if (!publisher.SpecialDaysDict.ContainsKey(id))
                                            {
                                                validIds.Remove(id);
                                                missingIds.Add(id);
                                                changed = true;
                                            }
                                        }
                                    }

                                    if (changed)
                                    {
                                        if (missingIds.Any())
                                        {
                                            Log.Write(LogLevel.Trace, "While validating Entity Validity Time Span " + validityTime?.ToString() + ", could not find Special Days IDs: " +
                                                    string.Join(", ", missingIds?.Select(DelegateCache.HolidaySelectors.Identity)));
                                        }

                                        timespan.SpecialDayIds = validIds;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void SyncProfiles(AccessProfileSync.ChangePublisher publisher)
        {
            foreach (var profile in publisher.ProfilesDict.Values)
            {
                // Profiles whose AccessRightIds is null or empty are skipped.
                if (profile.AccessRightIds != null)
                {
                    if (profile.AccessRightIds.Any())
                    {
                        var changed = false;
                        var validIds = profile.AccessRightIds.ToList();
                        var missingIds = new HashSet<int>();
                        foreach (int id in profile.AccessRightIds)
                        {
                            if (!publisher.AccessRightsDict.ContainsKey(id))
                            {
                                validIds.Remove(id);
                                // Ids above 0xffffff (16777215) are removed by their raw value but
                                // logged as the value ClearSignBit returns. Ids up to that bound
                                // are logged unchanged. Only the logged number differs, not what
                                // is removed.
                                if (id > 0xffffff)
                                {
                                    missingIds.Add(ClearSignBit(id));
                                }
                                else
                                {
                                    missingIds.Add(id);
                                }
                                changed = true;
                            }
                        }

                        if (changed)
                        {
                            if (missingIds.Any())
                            {
                                Log.Write(LogLevel.Trace, "While validating " + profile?.ToString() + ", could not find Access Rights IDs: " +
                                        string.Join(", ", missingIds));
                            }

                            profile.AccessRightIds = validIds;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes an added entity to the publisher by its type. Each branch casts with as, so an
        /// entity of a different runtime type reaches the publisher as null.
        /// </summary>
        private void ApplyEntity(long entityId, object entity, EntityType entityType, AccessProfileSync.ChangePublisher publisher)
        {
            switch (entityType)
            {
                case EntityType.AccessZone:
                {
                    publisher.AddAccessZone(entity as Dto.AccessZone);
                    break;
                }

                case EntityType.Profile:
                {
                    // Profile entities go to UpdateAccessRight as a PermissionEntry, keyed by the
                    // full long id.
                    publisher.UpdateAccessRight(entityId, entity as AccessProfileSync.PermissionEntry);
                    break;
                }

                case EntityType.SpecialDay:
                {
                    publisher.AddSpecialDay(entity as Dto.SpecialDay);
                    break;
                }

                case EntityType.ValidityTime:
                {
                    publisher.AddValidityTime(entity as Dto.ValidityTime);
                    break;
                }

                default:
                {
                    // SyncItems catches this, so an unlisted type skips only that change.
                    throw new NotSupportedException("Unexpected type: " + entityType.ToString());
                }
            }
        }

        private void RemoveEntity(long entityId, EntityType entityType, AccessProfileSync.ChangePublisher publisher)
        {
            // Ids within int range are unchanged by this cast, while larger ids keep only their
            // low 32 bits. This index is used for zones, special days and validity times.
            var index = (int)entityId;
            switch (entityType)
            {
                case EntityType.AccessZone:
                {
                    publisher.TestAccessZone(index);
                    break;
                }

                case EntityType.Profile:
                {
                    // Profiles are passed the full long id, unlike the other three types.
                    publisher.EvaluateAccessRight(entityId);
                    break;
                }

                case EntityType.SpecialDay:
                {
                    publisher.TestSpecialDay(index);
                    break;
                }

                case EntityType.ValidityTime:
                {
                    publisher.TestValidityTime(index);
                    break;
                }

                default:
                {
                    // As in ApplyEntity, SyncItems catches and logs this, and the batch goes on.
                    throw new NotSupportedException("Unexpected type: " + entityType.ToString());
                }
            }
        }
    }
}
