/*
 * Imports Salto timed period tables as Integriti time periods and offers lookups that map Salto
 * external IDs to existing Integriti entities. ImportTimedPeriods reads every table from the Salto
 * connection. For each table that has periods, it finds or creates a TimePeriod and the
 * ThirdPartyEntityId that links it to this Salto device, merges the table's periods into it, saves
 * both and queues the result with the entity manager. The Find helpers all go through FindEntity,
 * which searches the instance's in-memory entity map rather than querying the database, except for
 * FindDoor's configuration fallback.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.Data;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Util.Integriti;
using IXLAVO.ORM;
using static SaltoPlugin.SaltoPersistedConnection;
using System;
using System.Collections.Generic;

using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        private static void ImportTimedPeriods(SaltoInstance saltoInstance, IApiSession apiSession)
        {
            // Reads all timed period tables with an empty filter list, naming the table type and
            // its TimedPeriodTableID key field; the reply may arrive as several responses.
            var wsTimedPeriodTableReadResponses = saltoInstance.Connection.ReadAllSaltoEntities<SaltoTimedPeriodTableReadResponse>(new List<(string, string)>(), nameof(SaltoDBTimedPeriodTable), nameof(SaltoDBTimedPeriodTable.TimedPeriodTableID));
            // Flattens the responses so each table is handled once, whichever response it came in.
            foreach (var dbTimedPeriodTable in wsTimedPeriodTableReadResponses.SelectMany(wsTimedPeriodTableResponse => wsTimedPeriodTableResponse.SaltoDBTimedPeriodTableList))
            {
                // A table with no periods is skipped entirely, so no TimePeriod, link or queue
                // entry is made for it.
                if (dbTimedPeriodTable.SaltoDBTimedPeriodList.Any())
                {
                    // Matching is by the Salto table ID recorded in the entity map under the
                    // TimedPeriodTable type, not by name.
                    var integritiTimePeriod = FindTimePeriod(saltoInstance, SaltoEntityType.TimedPeriodTable, apiSession, dbTimedPeriodTable.TimedPeriodTableID);
                    ThirdPartyEntityId integritiTimePeriodEntityId;
                    if (integritiTimePeriod == null)
                    {
                        // A new period takes the Salto table's name; its link has no Entity_ID
                        // yet, because that is filled in after the period is saved.
                        integritiTimePeriod = new TimePeriod() { Name = dbTimedPeriodTable.Name };
                        integritiTimePeriodEntityId = new ThirdPartyEntityId()
                        {
                            IntegratedDevice_ID = saltoInstance.Device.ID
                        };
                    }
                    else
                    {
                        // The link is looked up by both entity and device, so one period can carry
                        // separate links for different Salto devices; if none exists for this
                        // device, a fresh one is built.
                        integritiTimePeriodEntityId = apiSession.Query<ThirdPartyEntityId>().Where(x => x.Entity_ID == integritiTimePeriod.ID && x.IntegratedDevice_ID == saltoInstance.Device.ID).FirstOrDefault() ?? new ThirdPartyEntityId()
                        {
                            Entity_ID = integritiTimePeriod.ID,
                            IntegratedDevice_ID = saltoInstance.Device.ID
                        };
                    }

                    // Starts from whatever serialised ID the link already holds (none for a new
                    // link), then sets the timed-period-table part, so any other parts stored in
                    // that string go back through this object.
                    var saltoTimePeriodId = new SaltoTimePeriodID();
                    saltoTimePeriodId.SetSerialisedID(integritiTimePeriodEntityId.ThirdPartyId);
                    saltoTimePeriodId.SetID(dbTimedPeriodTable.TimedPeriodTableID, SaltoEntityType.TimedPeriodTable);
                    integritiTimePeriodEntityId.ThirdPartyId = saltoTimePeriodId.GetSerialisedID();

                    foreach (var dbTimedPeriod in dbTimedPeriodTable.SaltoDBTimedPeriodList)
                    {
                        // An element the period already holds is not added again, so re-importing a
                        // table that was already imported does not duplicate its periods.
                        var integritiTimePeriodElements = integritiTimePeriod.Periods;
                        var integritiTimePeriodElement = new TimePeriodElement();
                        integritiTimePeriodElement.Monday = dbTimedPeriod.MondayBool;
                        integritiTimePeriodElement.Tuesday = dbTimedPeriod.TuesdayBool;
                        integritiTimePeriodElement.Wednesday = dbTimedPeriod.WednesdayBool;
                        integritiTimePeriodElement.Thursday = dbTimedPeriod.ThursdayBool;
                        integritiTimePeriodElement.Friday = dbTimedPeriod.FridayBool;
                        integritiTimePeriodElement.Saturday = dbTimedPeriod.SaturdayBool;
                        integritiTimePeriodElement.Sunday = dbTimedPeriod.SundayBool;
                        integritiTimePeriodElement.Holidays = dbTimedPeriod.HolidayBool;
                        integritiTimePeriodElement.StartTime = dbTimedPeriod.StartTimeSpan;
                        integritiTimePeriodElement.EndTime = dbTimedPeriod.EndTimeSpan;

                        // Periods are only ever added here, never removed, so an element that
                        // Salto no longer sends stays on an existing Integriti period.
                        if (!integritiTimePeriodElements.Any(e => IsSamePeriodElement(e, integritiTimePeriodElement)))
                            integritiTimePeriodElements.Add(integritiTimePeriodElement);
                    }
                    // The period is saved before its ID is copied into the link, so a newly
                    // created period's ID is the one the link records.
                    apiSession.Save(integritiTimePeriod);
                    integritiTimePeriodEntityId.Entity_ID = integritiTimePeriod.ID;
                    apiSession.Save( integritiTimePeriodEntityId);

                    // Queues the period with both IDs and its name, keyed under the
                    // TimedPeriodTable type.
                    saltoInstance.EntityManager.QueueEntity(typeof(TimePeriod), integritiTimePeriod.ID, dbTimedPeriodTable.TimedPeriodTableID, SaltoEntityType.TimedPeriodTable, integritiTimePeriod.Name);
                }
            }
        }


        private static User FindUser(SaltoInstance saltoInstance, IApiSession apiSession, string personExternalId, SaltoEntityType extSystemType)
        {
            // Returns null when no mapped user has this external ID for the given Salto type.
            return FindEntity<User>(saltoInstance, extSystemType, apiSession, personExternalId);
        }

        private static IXLAVO.Integriti.DbObjects.Door FindDoor(SaltoInstance saltoInstance, IApiSession apiSession, string doorExternalID)
        {
            // if it already exists , return the pre-existing node.
            var mDoor = FindEntity<IXLAVO.Integriti.DbObjects.Door>(saltoInstance, SaltoEntityType.Door, apiSession, doorExternalID);
            if (mDoor != null)
            {
                return mDoor;
            }

            // Fallback for doors that are not in the entity map: finds the Salto door
            // configuration carrying this external ID.
            var doorConfigurationManufacturer = apiSession.Query<SaltoDoorConfiguration>().FirstOrDefault(dcm => dcm.SaltoExternalID == doorExternalID);
            if (doorConfigurationManufacturer == null)
            {
                // we wont import as a door was not imported correctly.
                return null;
            }
            // Returns the door built on that configuration, or null if no door uses it.
            return apiSession.Query<Door>().FirstOrDefault(d => d.Configuration.ID == doorConfigurationManufacturer.ID);

        }
        

        private static IXLAVO.Integriti.DbObjects.DoorList FindDoorList(SaltoInstance saltoInstance, IApiSession apiSession, string zoneExternalId)
        {
            // Door lists are looked up under the Salto Zone type.
            return FindEntity<IXLAVO.Integriti.DbObjects.DoorList>(saltoInstance, SaltoEntityType.Zone, apiSession, zoneExternalId);
        }
        /// <summary>
        /// Permission groups are looked up under the Salto Group type; null means no mapped group.
        /// </summary>
        private static IXLAVO.Integriti.DbObjects.PermissionGroup FindPermissionGroup(SaltoInstance saltoInstance, IApiSession apiSession, string groupExternalId)
        {
            return FindEntity<IXLAVO.Integriti.DbObjects.PermissionGroup>(saltoInstance, SaltoEntityType.Group, apiSession, groupExternalId);
        }

        /// <summary>
        /// Two elements are the same period when their days, holidays flag and times match.
        /// </summary>
        private static bool IsSamePeriodElement(TimePeriodElement a, TimePeriodElement b)
        {
            // Compares StartTicks and EndTicks, whereas the import sets StartTime and EndTime; the
            // duplicate check depends on these two pairs reflecting the same times.
            return a.Sunday == b.Sunday && a.Monday == b.Monday && a.Tuesday == b.Tuesday && a.Wednesday == b.Wednesday
                && a.Thursday == b.Thursday && a.Friday == b.Friday && a.Saturday == b.Saturday && a.Holidays == b.Holidays
                && a.StartTicks == b.StartTicks && a.EndTicks == b.EndTicks;
        }

        private static TimePeriod FindTimePeriod(SaltoInstance saltoInstance, SaltoEntityType extSystemType, IApiSession apiSession, string timePeriodExternalId)
        {
            // The Salto type is passed in by the caller, so the same external ID can match
            // different entries depending on which type is asked for.
            return FindEntity<TimePeriod>(saltoInstance, extSystemType, apiSession, timePeriodExternalId);
        }


        private static TEntityType FindEntity<TEntityType>(SaltoInstance saltoInstance, SaltoEntityType extSystemType, IApiSession apiSession, String doorExternalId) where TEntityType : IXLAVO.Integriti.DbObjects.Entity
        {
            // Despite its name, doorExternalId is the external ID for any entity type; each map
            // entry's ID is read for the requested Salto type and compared as a string.
            var matchExtSys = from a in saltoInstance.EntityManager.GetSaltoEntityMap(typeof(TEntityType))
                              where a.Value.EntityID.GetID(extSystemType) == doorExternalId
                              select a;

            if (matchExtSys.Any())
            {
                // If several entries share the ID, the first one the map enumerates wins.
                var matched = matchExtSys.First();
                return apiSession.GetObject<TEntityType>(matched.Key);
            }

            // Returns null when no entry matches, since the type parameter is restricted to the
            // Entity class.
            return default(TEntityType);
        }
    }
}
