/*
 * Request and response pair for a POST to profiles that sends access zones, time profiles, access
 * rights, locked devices and profiles under snake_case JSON names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("POST", "profiles")]
    public class CreateProfileRequest : RequestBase<CreateProfileResponse>
    {
        /// <summary>
        /// Every property starts null, so a caller must assign each section it wants to send.
        /// </summary>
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

    public class CreateProfileResponse : ResponseBase
    {


    }
}
