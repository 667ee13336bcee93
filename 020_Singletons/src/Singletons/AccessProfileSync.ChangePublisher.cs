/*
 * Collects pending deletions for access zones, access rights, profiles, validity times and special
 * days, each keyed by an integer index, and turns them into one update request. The Add and Update
 * methods insert or overwrite entries. The Test and Evaluate methods drop entries again.
 * BuildUpdateRequest reads whatever is left in the maps. Those maps, including the validity-time
 * and special-day maps exposed through these properties, are shared state that the callers fill
 * before building.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

using static IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Constants;

namespace Singletons {

    public partial class AccessProfileSync : ISyncState, IDisposable {
        private partial class ChangePublisher {
            public Dictionary<int, ValidityTime> ValidityTimesDict {
                get => validityTimeMap;
                set => validityTimeMap = value;
            }
            public Dictionary<int, SpecialDay> SpecialDaysDict {
                get => specialDayMap;
                set => specialDayMap = value;
            }

            /// <summary>
            /// Each map's values become a Del list on the request. A map that is empty yields an
            /// empty list rather than null, so every Del field is set.
            /// </summary>
            public UpdateProfileRequest BuildUpdateRequest() {
                var request = UpdateProfileRequest.GetNewRequest();

                request.DelAccessZones = (this.AccessZonesDict.Any() ? this.AccessZonesDict.Select(kvp => kvp.Value).ToList() :
                    new List<AccessZone>());

                request.DelAccessRights = (this.AccessRightsDict.Any() ? this.AccessRightsDict.Select(kvp => kvp.Value).ToList() : PrimitiveConstants.EmptyList<AccessRight>());
                request.DelLockedDevs = (this.LockedDevicesDict.Any() ? this.LockedDevicesDict.ToList() : PrimitiveConstants.EmptyList<LockedDevice>());
                request.DelProfiles = (this.ProfilesDict.Any() ? this.ProfilesDict.Select(kvp => kvp.Value).ToList() : PrimitiveConstants.EmptyList<Profile>());

                // Validity-time and special-day deletions go into a separate TimeProfiles object,
                // which is attached to the request only after both lists are filled.
                TimeProfiles timeProfiles = PrimitiveConstants.EmptyTimeProfiles();
                timeProfiles.DelValidityTimes = (this.ValidityTimesDict.Any() ? ValidityTimesDict.Select(kvp => kvp.Value).ToList() : PrimitiveConstants.EmptyList<ValidityTime>());
                timeProfiles.DelSpecialDays = (this.SpecialDaysDict.Any() ? SpecialDaysDict.Select(kvp => kvp.Value).ToList() : PrimitiveConstants.EmptyList<SpecialDay>());

                request.TimeProfiles = timeProfiles;
                return request;
            }

            /// <summary>
            /// Keying by the zone's index means adding a zone with an existing index replaces the
            /// earlier entry, so only the latest one is sent.
            /// </summary>
            public void AddAccessZone(AccessZone accessZone) {
                this.AccessZonesDict[GetAccessZoneIndex(accessZone)] = accessZone;
            }

            public void TestAccessZone(int accessZoneIndex) {
                this.AccessZonesDict.Remove(accessZoneIndex);
            }

            /// <summary>
            /// Removals use the index derived from profileID, while insertions use indexes computed
            /// from the entry's own objects. A null AccessRight or Profile therefore clears
            /// whatever is stored under the profile's index.
            /// </summary>
            public void UpdateAccessRight(long profileID, PermissionEntry entry) {
                var index = GetProfileIndex(profileID);

                if (entry.AccessRight == null) {
                    this.AccessRightsDict.Remove(index);
                } else {
                    this.AccessRightsDict[GetAccessRightIndex(entry.AccessRight)] = entry.AccessRight;
                }

                // A null profile ends the call here, after the access-right step has already run.
                if (entry.Profile == null) {
                    this.ProfilesDict.Remove(index);
                    return;
                }

                this.ProfilesDict[GetProfileIndex(entry.Profile)] = entry.Profile;
            }

            /// <summary>
            /// Drops both the profile and its access right stored under the same profile index.
            /// </summary>
            public void EvaluateAccessRight(long profileID) {
                var index = GetProfileIndex(profileID);
                this.ProfilesDict.Remove(index);
                this.AccessRightsDict.Remove(index);
            }

            public void AddValidityTime(ValidityTime validityTime) {
                this.ValidityTimesDict[GetValidityTimeIndex(validityTime)] = validityTime;
            }

            public void TestValidityTime(int validityTimeIndex) {
                this.ValidityTimesDict.Remove(validityTimeIndex);
            }

            public void AddSpecialDay(SpecialDay specialDay) {
                this.SpecialDaysDict[GetSpecialDayIndex(specialDay)] = specialDay;
            }

            /// <summary>
            /// The key removed is the argument plus 100. For example, passing 5 removes the entry
            /// stored under key 105.
            /// </summary>
            public void TestSpecialDay(int specialDayIndex) {
                this.SpecialDaysDict.Remove(specialDayIndex + 100);
            }
        }
    }
}
