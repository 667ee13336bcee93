/*
 * Converts cached access-control entities into Veldadex DTOs for an elevator controller. Access
 * rights gain extra group ids from the elevator service's cache maps, keyed by the access right
 * id. Permission groups add door-lock, override and floor settings, read from custom fields whose
 * names come from the service settings. Floor lists become access zones limited to the valid
 * controllers, and time periods become validity times. While building a validity time,
 * BuildTimePeriodZones also keeps two maps in VeldadexServiceStatusData in step: time period to
 * holiday ids, and holiday to time period ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.UI;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;
using IXLAVO.Util;
using Newtonsoft.Json;
using DTOs = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

namespace Singletons
{
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        /// <summary>
        /// Looks up the access right id in three caches and appends whatever ids are found to the
        /// DTO's group lists.
        /// </summary>
        private void ApplyAccessRight(DTOs.AccessRight accessRightDTO, long accessRightId)
        {
            int accessFiltered = 0;
            if (elevatorService.accessRightUsageFilteredCacheMap.TryGetValue(accessRightId, out accessFiltered))
            {
                // Unlike the two allow lists below, this add is not guarded, so applying the same
                // right twice to one DTO adds the id twice.
                accessRightDTO.UsageGroupIds.Add(accessFiltered);
            }

            int accessScheduled = 0;
            if (elevatorService.accessRightUnlockScheduledCacheMap.TryGetValue(accessRightId, out accessScheduled))
            {
                // If the unlock-scheduled and locked-scheduled caches hold the same id, the
                // Contains checks mean it is added only once.
                if (!accessRightDTO.AllowGroupIds.Contains(accessScheduled))
                {
                    accessRightDTO.AllowGroupIds.Add(accessScheduled);
                }
            }

            int accessLocked = 0;
            if (elevatorService.accessRightLockedScheduledCacheMap.TryGetValue(accessRightId, out accessLocked))
            {
                if (!accessRightDTO.AllowGroupIds.Contains(accessLocked))
                {
                    accessRightDTO.AllowGroupIds.Add(accessLocked);
                }
            }
        }

        /// <summary>
        /// Reads three custom fields from the permission group into the DTO. An unset door-lock or
        /// override property name only logs an error and processing continues.
        /// </summary>
        private void ApplyPermissionGroup(PermissionGroup pg, DTOs.AccessRight accessRightDTO)
        {
            bool DoolLockRestrictions = false;
            if (!string.IsNullOrEmpty(elevatorService.ServiceSettings.DoorLockRestrictionsProperty))
            {
                try
                {
                    // The as bool? cast gives null for a missing or non-boolean value, so the DTO
                    // field is then left as it was.
                    bool? testValue = pg.CustomFieldAccessor.GetValue(elevatorService.ServiceSettings.DoorLockRestrictionsProperty) as bool?;
                    if (testValue.HasValue)
                    {
                        DoolLockRestrictions = testValue.Value;
                        accessRightDTO.DoorLockRestrictions = testValue.Value;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, $"Error <Pass Thru>" +
                    $" WHILE Checking DoorLockRestrictions on AccessGroup <{pg.Name}>");
                }
            }
            else
            {
                Log.Write(LogLevel.Error, "This <Don't Belong to this Controller>");
            }

            // This reads AllowAll as the DTO already holds it. A group that turns on restrictions
            // for an AllowAll right throws, and the exception leaves this method.
            if (DoolLockRestrictions)
            {
                if (accessRightDTO.AllowAll)
                {
                    throw new IntegribusException($"DoorLockRestrictions can't be used with an unrestricted access right on AccessGroup <{pg.Name}>");
                }
            }

            if (!string.IsNullOrEmpty(elevatorService.ServiceSettings.OverrideRestrictionsProperty))
            {
                try
                {
                    bool? overrideValue = pg.CustomFieldAccessor.GetValue(elevatorService.ServiceSettings.OverrideRestrictionsProperty) as bool?;
                    if (overrideValue.HasValue)
                    {
                        accessRightDTO.OverrideRestrictions = overrideValue.Value;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, $"Error <Pass Thru>" +
                    $" WHILE Checking OverrideRestrictions on AccessGroup <{pg.Name}>");
                }
            }
            else
            {
                Log.Write(LogLevel.Error, "The <OverrideRestrictions> property is not set up for this Controller");
            }

            // If the floors property name or the group's value is empty, the else branch throws,
            // so the DTO is not completed. The value is read here for the check and read again
            // inside the try.
            if (!string.IsNullOrEmpty(elevatorService.ServiceSettings.LiftFloorsProperty)
                && !string.IsNullOrEmpty(pg.CustomFieldAccessor.GetValue(elevatorService.ServiceSettings.LiftFloorsProperty) as string))
            {
                try
                {
                    string testValue = pg.CustomFieldAccessor.GetValue(elevatorService.ServiceSettings.LiftFloorsProperty) as string;
                    // ParseFloorList's result is de-duplicated. If it yields 3, 3 and 5, GroupIds
                    // holds the two values 3 and 5. A parse error only logs a warning, and
                    // GroupIds is not replaced.
                    List<int> intList = veldadexClient.ParseFloorList(testValue).ToHashSet().ToList();
                    accessRightDTO.GroupIds = intList;
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, $"Error <Pass Thru>" +
                    $" WHILE Checking Doorlocks on AccessGroup <{pg.Name}>");
                }
            }
            else
            {
                // Just a Catch to not send the DTOs for missing Door Ids
                throw new IntegribusException("New DTO different format");
            }

        }

        /// <summary>
        /// Builds an access zone from a lift floor list, keeping only floors on controllers in
        /// ValidControllers.
        /// </summary>
        private object BuildLiftFloorZones(EntityRecord record)
        {
            LiftFloorList floorList = record.Entity as LiftFloorList;
            DTOs.AccessZone accessZoneDTO = new DTOs.AccessZone();
            accessZoneDTO.Id = (int)floorList.ID;
            accessZoneDTO.Name = floorList.Name;
            foreach (var floor in floorList.LiftFloors)
            {
                if (ValidControllers.Contains(floor.ControllerID))
                {
                    if (floor.FloorId == null)
                    {
                        // A floor with no elevator floor id is logged and left out of the zone
                        // instead of failing the build. Names fall back to Address when they are
                        // null.
                        Log.Write(LogLevel.Error, "Lift floor <" + (floor.Name ?? floor.Address) + "> in floor list <" + (floorList.Name ?? floorList.Address) + "> has no elevator floor set");
                    }
                    else
                    {
                        // FloorId is nullable, so Convert.ToInt32 is applied after the null check
                        // above.
                        accessZoneDTO.FloorIds.Add(Convert.ToInt32(floor.FloorId));
                    }
                }
            }

            return accessZoneDTO;
        }

        /// <summary>
        /// Builds the validity time for this period and also updates the two-way holiday cache in
        /// elevatorService.ValidityTimeCache.
        /// </summary>
        private object BuildTimePeriodZones(EntityRecord record, AccessSchedule holidayInput)
        {
            TimePeriod cachedValidityTime = record.Entity as TimePeriod;
            ValidityTime validityTimeDTO = new ValidityTime();
            validityTimeDTO.Name = cachedValidityTime.Name;
            validityTimeDTO.Id = (int)cachedValidityTime.ID;
            // Unlinks holidays that the stored map still ties to this period but that are no
            // longer in the period's Holidays. For example, stored {1,2,3} with Holidays {2}
            // removes this period's id from the sets of holidays 1 and 3.
            if (elevatorService.VeldadexServiceStatusData.TimePeriodToHolidayMap.TryGetValue(cachedValidityTime.ID, out HashSet<long> accessRightBaseHolidaySet))
            {
                // Works on a copy so the set stored in the map is not changed while removing ids.
                var tempSet = accessRightBaseHolidaySet.ToHashSet();

                foreach (var item in cachedValidityTime.Holidays)
                {
                    tempSet.Remove(item.ID);
                }
                foreach (var item in tempSet)
                {
                    if (elevatorService.VeldadexServiceStatusData.ValidityTimeUseOfHolidayMap.TryGetValue(item, out HashSet<long> inclusion))
                    {
                        inclusion.Remove(cachedValidityTime.ID);
                    }
                }
            }

            // With no associated holidays, the period's entry in TimePeriodToHolidayMap is not
            // overwritten.
            if (holidayInput.AssociatedHolidays.Any())
            {

                elevatorService.VeldadexServiceStatusData.TimePeriodToHolidayMap[cachedValidityTime.ID] =
                holidayInput.AssociatedHolidays.Select(x => x.ID).ToHashSet();

                HashSet<long> outputSet = null;
                foreach (var holiday in holidayInput.AssociatedHolidays)
                {
                    // A holiday seen for the first time gets a new set, stored in the map before
                    // this period's id is added to it.
                    if (!elevatorService.VeldadexServiceStatusData.ValidityTimeUseOfHolidayMap.TryGetValue(holiday.ID, out outputSet))
                    {
                        outputSet = new HashSet<long>();
                        elevatorService.VeldadexServiceStatusData.ValidityTimeUseOfHolidayMap[holiday.ID] = outputSet;
                    }
                    outputSet.Add(cachedValidityTime.ID);
                }
            }

            foreach (var item in cachedValidityTime.Periods)
            {
                Timespan timeSpanDTO = new Timespan();
                // TimeSpan's hh:mm format gives two-digit hours and minutes, so 8 hours 30 minutes
                // becomes "08:30".
                timeSpanDTO.EndTime = item.EndTime.ToString(@"hh\:mm");
                timeSpanDTO.StartTime = item.StartTime.ToString(@"hh\:mm");

                // Day codes run from 1 for Monday to 7 for Sunday.
                if (item.Monday)
                {
                    timeSpanDTO.WeekDays.Add(1);
                }
                if (item.Tuesday)
                {
                    timeSpanDTO.WeekDays.Add(2);
                }
                if (item.Wednesday)
                {
                    timeSpanDTO.WeekDays.Add(3);
                }
                if (item.Thursday)
                {
                    timeSpanDTO.WeekDays.Add(4);
                }
                if (item.Friday)
                {
                    timeSpanDTO.WeekDays.Add(5);
                }
                if (item.Saturday)
                {
                    timeSpanDTO.WeekDays.Add(6);
                }
                if (item.Sunday)
                {
                    timeSpanDTO.WeekDays.Add(7);
                }
                if (item.Holidays)
                {
                    // Holiday days come from holidayInput.AssociatedHolidays, not from the
                    // period's own Holidays list.
                    foreach (var holiday in holidayInput.AssociatedHolidays)
                    {
                        // Each holiday is encoded as its id plus 100 among the day codes, so
                        // holiday id 5 becomes 105. This keeps holiday codes apart from the
                        // weekday codes 1 to 7 for ids above zero.
                        timeSpanDTO.WeekDays.Add((int)(holiday.ID + 100));
                    }
                }
                validityTimeDTO.TimeSpans.Add(timeSpanDTO);
            }

            return validityTimeDTO;
        }
    }
}
