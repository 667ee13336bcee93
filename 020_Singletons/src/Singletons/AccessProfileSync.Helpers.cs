/*
 * Holds helper steps for the elevator access-profile sync. Holidays are turned into special-day
 * records with dated entries. Sync progress and state are saved through the elevator service, and
 * error transitions are mapped to their cleared forms. Building configuration sync runs with a
 * one-shot full-sync flag, and review entries are written. ChangePublisher indexes a profile
 * response by id so later steps can look up zones, rights, profiles, validity times and special
 * days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;
using Levels = IXLAVO.Integriti.DbObjects.ReviewBase.Levels;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;

namespace Singletons
{
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        /// <summary>
        /// Builds a SpecialDay from a holiday entity, numbering it from the holiday ID plus 100 (ID
        /// 5 gives DayNo 105).
        /// </summary>
        private object CreateSpecialDay(EntityRecord entry)
        {
            var holiday = entry.Entity as Holiday;
            var specialDay = new SpecialDay
            {
                Name = holiday.Name,
                DayNo = holiday.ID + 100
            };

            // Steps one day at a time from the start, comparing dates only, so the end day is
            // included. A holiday from 1 Jan 00:00 to 3 Jan 00:00 visits 1, 2 and 3 Jan, and the
            // skip below drops 3 Jan.
            for (var date = holiday.StartDateTime; date.Date <= holiday.EndDateTime.Date; date = date.AddDays(1))
            {
                if (holiday.RepeatAnnually)
                {
                    // Repeating holidays and one-off holidays use different format strings, so the
                    // two kinds produce differently shaped date entries.
                    specialDay.Dates.Add(string.Format(ResourceStrings.FromMilliseconds(263575), date.Date));
                }
                else
                {
                    // A holiday that ends exactly at midnight does not cover its end day
                    if (date == holiday.EndDateTime && date.TimeOfDay.Ticks == 0)
                    {
                        continue;
                    }
                    specialDay.Dates.Add(date.Date.ToString(ResourceStrings.FromMilliseconds(63185)));
                }
            }

            return specialDay;
        }

        private void SaveTicks()
        {
            // Sets both row versions before the single save, so they are persisted together.
            elevatorService.VeldadexServiceStatusData.UserSyncRowVersion = lastUpdateTicks;
            elevatorService.VeldadexServiceStatusData.PermissionSyncRowVersion = maxQueuedVersion;
            elevatorService.SaveServiceStatus();
        }

        /// <summary>
        /// Maps an error transition to its cleared counterpart. Any value other than SyncError or
        /// ConnectionError, such as ConfigErrorChecking, maps to ConfigErrorCleared.
        /// </summary>
        private static Transitions MapTransition(Transitions transition)
        {
            switch (transition)
            {
                case Transitions.SyncError:
                    return Transitions.SyncErrorCleared;
                case Transitions.ConnectionError:
                    return Transitions.ConnectionErrorCleared;
                default:
                    return Transitions.ConfigErrorCleared;
            }
        }

        private void RunSync()
        {
            try
            {
                // Reads the force-full flag, then clears and saves it before syncing. The request
                // is therefore consumed even if the sync below throws.
                var startingState = elevatorService.VeldadexServiceStatusData.ForceFullSync;

                elevatorService.VeldadexServiceStatusData.ForceFullSync = false;
                elevatorService.SaveServiceStatus();

                var liftConfigurationSync = new LiftConfigurationSync(elevatorService);
                liftConfigurationSync.SyncBuildingConfiguration(startingState);
            }
            catch (Exception ex)
            {
                // Any failure is logged, recorded as a config-error review at Error level, and
                // stops the sync.
                Log.WriteException(LogLevel.Error, ex, ex.Message);
                LogEvent(ResourceStrings.FromMilliseconds(263604), Transitions.ConfigErrorChecking, Levels.Error);
                SetRunningState(RunningStates.Stopped, ResourceStrings.FromMilliseconds(263721));
            }
        }

        private void SetRunningState(RunningStates runningState, string description = "")
        {
            var previousState = RunningState;
            var previousDescription = RunningStateInfo;

            RunningState = runningState;
            RunningStateInfo = description;

            // Refreshes only on a real change of state or description. Omitting the description
            // sets it to empty, which counts as a change if text was there before.
            if (previousState != RunningState || previousDescription != RunningStateInfo)
            {
                elevatorService.RefreshStateAfterSettingsChange();
            }
        }

        private void LogEvent(string message, Transitions transition, Levels level = Levels.Information)
        {
            // Stamps the review with local time and an actor that is null when no server instance
            // exists. The message is wrapped with the service name.
            elevatorService.OrmSession.CurrentProvider.TrackReview(new Review(
                DateTime.Now,
                elevatorService.OrmSession.ServerInstance?.Actor,
                transition,
                level,
                string.Format(ResourceStrings.FromMilliseconds(127929), elevatorService.ServiceSettings.Name, message),
                null));
        }

        public ReviewBuilder GetUpdates()
        {
            // Unlike GetUpdateSource, the new review builder has ConfigureUpdates applied.
            return elevatorService.CreateReview().ThenApply(ConfigureUpdates);
        }

        public static int SetBit30(int value)
        {
            // ORs in bit 30, for example 5 becomes 1073741829. A value that already has the bit
            // set is unchanged.
            return value | 0x40000000;
        }

        public static int ClearSignBit(int value)
        {
            // Masks off the sign bit, for example -1 becomes 2147483647.
            return value & int.MaxValue;
        }

        public void Dispose()
        {
            // Disposing stops the sync.
            Stop();
        }

        private bool MatchesLiftFloor(LiftFloor liftFloor)
        {
            // A floor matches only if its ID is a key in the service's floor mappings.
            return elevatorService.FloorMappings.ContainsKey(liftFloor.ID);
        }

        private ReviewBuilder GetUpdateSource()
        {
            return elevatorService.CreateReview();
        }

        /// <summary>
        /// Pairs a permission type with the profile and access right it came from.
        /// </summary>
        private class PermissionEntry
        {
            public Veldadex1KPermissionType PermissionType { get; set; }
            public Profile Profile { get; set; }
            public AccessRight AccessRight { get; set; }
        }

        /// <summary>
        /// Starts with an empty holiday list so callers can add without a null check.
        /// </summary>
        private class AccessSchedule
        {
            public TimePeriod AssociatedTimePeriod { get; set; }
            public List<Holiday> AssociatedHolidays { get; set; } = new List<Holiday>();
        }

        private partial class ChangePublisher
        {
            private Dictionary<int, AccessZone> accessZoneMap;
            private Dictionary<int, AccessRight> accessRightMap;
            private List<LockedDevice> lockedDeviceList;
            private Dictionary<int, Profile> profileMap;
            private Dictionary<int, ValidityTime> validityTimeMap;
            private Dictionary<int, SpecialDay> specialDayMap;

            /// <summary>
            /// Any missing collection becomes empty, so lookups never face null maps. ToDictionary
            /// throws if the response repeats an id.
            /// </summary>
            public ChangePublisher(GetProfileResponse reponse)
            {
                AccessZonesDict = reponse.AccessZones?.ToDictionary(r => r.Id) ??
                                  new Dictionary<int, AccessZone>();

                AccessRightsDict = reponse.AccessRights?.ToDictionary(r => r.Id) ??
                                   new Dictionary<int, AccessRight>();

                LockedDevicesDict = reponse.LockedDevices ?? new List<LockedDevice>();

                ProfilesDict = reponse.Profiles?.ToDictionary(r => r.Id) ?? new Dictionary<int, Profile>();

                ValidityTimesDict = reponse.TimeProfiles?.ValidityTimes?.ToDictionary(r => r.Id) ?? new Dictionary<int, ValidityTime>();

                // Special days are keyed by their day number cast to int, not by an Id.
                SpecialDaysDict = reponse.TimeProfiles?.SpecialDays?.ToDictionary(r => (int)r.DayNo) ?? new Dictionary<int, SpecialDay>();
            }

            public Dictionary<int, AccessZone> AccessZonesDict
            {
                get { return accessZoneMap; }
                set { accessZoneMap = value; }
            }

            public Dictionary<int, AccessRight> AccessRightsDict
            {
                get { return accessRightMap; }
                set { accessRightMap = value; }
            }

            public List<LockedDevice> LockedDevicesDict
            {
                get { return lockedDeviceList; }
                set { lockedDeviceList = value; }
            }

            public Dictionary<int, Profile> ProfilesDict
            {
                get { return profileMap; }
                set { profileMap = value; }
            }
        }
    }
}
