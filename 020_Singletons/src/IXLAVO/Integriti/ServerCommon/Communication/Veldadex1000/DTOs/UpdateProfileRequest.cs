/*
 * Request for a POST to profiles whose constructor fills every section with empty collections, so
 * callers can add items without null checks.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("POST", "profiles")]
    public partial class UpdateProfileRequest : RequestBase<UpdateProfileResponse>
    {
        /// <summary>
        /// The constructor body runs after the property initializers, so these empty collections
        /// replace the null defaults.
        /// </summary>
        public UpdateProfileRequest()
        {
            AccessZones = new List<AccessZone>();
            // Time profiles is built with empty validity-time and special-day lists, because it is
            // an object that holds two lists rather than a list itself.
            TimeProfiles = new TimeProfiles
            {
                ValidityTimes = new List<ValidityTime>(),
                SpecialDays = new List<SpecialDay>(),
            };
            AccessRights = new List<AccessRight>();
            LockedDevices = new List<LockedDevice>();
            Profiles = new List<Profile>();
        }

        [JsonProperty(PropertyName = "access_zones")]
        public List<AccessZone> AccessZones { get; set; } = default;

        [JsonProperty(PropertyName = "time_profiles")]
        public TimeProfiles TimeProfiles { get; set; } = default;

        [JsonProperty(PropertyName = "access_rights")]
        public List<AccessRight> AccessRights { get; set; } = default;

        [JsonProperty(PropertyName = "locked_devices")]
        public List<LockedDevice> LockedDevices { get; set; } = default;

        [JsonProperty(PropertyName = "profiles")]
        public List<Profile> Profiles { get; set; } = default;
    }
}
