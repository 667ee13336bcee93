/*
 * Imports Salto timezone tables as time periods. Each table read from the Salto connection that
 * has at least one time band is matched to an existing TimePeriod through FindTimePeriod, or a new
 * period is made for it. Its bands are merged in as period elements. The period is saved before
 * the ThirdPartyEntityId record that links it to the device, whose serialised id carries the table
 * id. Each saved period is then queued with the instance's entity manager.
 */
using IXLAVO.Integriti.DbObjects;
using static SaltoPlugin.SaltoPersistedConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using IXLAVO.Util.Core;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;
using IXLAVO.Util;
using Sentinels;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        #region Timezone
        /// <summary>
        /// saltoInstance supplies the connection, the device and the entity manager, and apiSession
        /// carries out every query and save.
        /// </summary>
        private static void ImportTimezoneTables(SaltoInstance saltoInstance, IApiSession apiSession)
        {
            // Each read response holds its own list of tables, which SelectMany flattens into one
            // sequence.
            var timezones = saltoInstance.Connection.ReadAllSaltoEntities<SaltoTimezoneTableReadResponse>(new List<(string, string)>(), typeof(SaltoDBTimezoneTable).Name, StringPool.ReadPooledString(9328))
                .SelectMany(t => t.SaltoDBTimezoneTableList);

            foreach (var timezone in timezones)
            {
                // Tables without time bands are skipped entirely, so they get no TimePeriod, no
                // link record and no queued entity.
                if (timezone.SaltoDBTimezoneList.Any())
                {
                    var tzTimePeriod = FindTimePeriod(saltoInstance, SaltoEntityType.TimezoneTable, apiSession, timezone.TimezoneTableID);
                    SaltoTimePeriodID tzTimePeriodId;
                    ThirdPartyEntityId tzThirdPartyEntityId;
                    if (tzTimePeriod == null)
                    { // There is currently no TimePeriod linked to this Salto timezone table
                        tzTimePeriod = new TimePeriod();
                        tzTimePeriod.Name = timezone.Name;
                        tzThirdPartyEntityId = new ThirdPartyEntityId();
                        // Entity_ID is left unset because a new period has no ID until it is
                        // saved; it is filled in after that save below.
                        tzThirdPartyEntityId.IntegratedDevice_ID = saltoInstance.Device.ID;
                    }
                    else
                    { // Salto timezone table has already been linked, extract ThirdPartyEntityId record
                        // The record is looked up by both period and device, so a record for the
                        // same period on another device is not reused here.
                        var tzInfo = apiSession.Query<ThirdPartyEntityId>()
                            .Where(t => t.Entity_ID == tzTimePeriod.ID && t.IntegratedDevice_ID == saltoInstance.Device.ID)
                            .FirstOrDefault();
                        if (tzInfo == null)
                        { // No ID record exists for the linked TimePeriod, create new ID record
                            tzThirdPartyEntityId = new ThirdPartyEntityId();
                            tzThirdPartyEntityId.Entity_ID = tzTimePeriod.ID;
                            tzThirdPartyEntityId.IntegratedDevice_ID = saltoInstance.Device.ID;
                        }
                        else
                        { // Update reference for tzThirdPartyEntityId
                            tzThirdPartyEntityId = tzInfo;
                        }
                    }
                    tzTimePeriodId = new SaltoTimePeriodID();
                    // The ids already kept on the record are kept and this table's id is added to
                    // them; a new record starts from its empty key.
                    tzTimePeriodId.SetSerialisedID(tzThirdPartyEntityId.ThirdPartyId);
                    tzTimePeriodId.SetID(timezone.TimezoneTableID, SaltoEntityType.TimezoneTable);
                    tzThirdPartyEntityId.ThirdPartyId = tzTimePeriodId.GetSerialisedID();

                    // A time band the period already holds is not added again, so re-importing an
                    // already linked table does not duplicate its time bands.
                    foreach (var timeBand in timezone.SaltoDBTimezoneList)
                    {
                        var timePeriodCollection = tzTimePeriod.Periods;
                        TimePeriodElement tzTimePeriodElement = new TimePeriodElement();
                        tzTimePeriodElement.Friday = timeBand.FridayBool;
                        tzTimePeriodElement.Monday = timeBand.MondayBool;
                        tzTimePeriodElement.Saturday = timeBand.SaturdayBool;
                        tzTimePeriodElement.Sunday = timeBand.SundayBool;
                        tzTimePeriodElement.Thursday = timeBand.ThursdayBool;
                        tzTimePeriodElement.Tuesday = timeBand.TuesdayBool;
                        tzTimePeriodElement.Wednesday = timeBand.WednesdayBool;
                        tzTimePeriodElement.Holidays = timeBand.HolidayBool;
                        tzTimePeriodElement.StartTime = timeBand.StartTimeSpan;
                        tzTimePeriodElement.EndTime = timeBand.EndTimeSpan;
                        // IsSamePeriodElement decides what counts as a duplicate; a band with no
                        // match is appended to the period's own collection.
                        if (!timePeriodCollection.Any(e => IsSamePeriodElement(e, tzTimePeriodElement)))
                            timePeriodCollection.Add(tzTimePeriodElement);
                    }
                    // The period is saved first so that a newly created one has an ID to store in
                    // the link record's Entity_ID before that record is saved.
                    apiSession.Save(tzTimePeriod);
                    tzThirdPartyEntityId.Entity_ID = tzTimePeriod.ID;
                    apiSession.Save(tzThirdPartyEntityId);
                    // Queuing happens only after both records are saved, passing the period ID
                    // along with the Salto table id, entity type and period name.
                    saltoInstance.EntityManager.QueueEntity(typeof(TimePeriod), tzTimePeriod.ID, timezone.TimezoneTableID, SaltoEntityType.TimezoneTable, tzTimePeriod.Name);
                }
            }
        }
        #endregion
    }
}
