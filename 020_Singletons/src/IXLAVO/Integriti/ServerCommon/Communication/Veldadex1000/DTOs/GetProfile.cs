/*
 * Request and response pair for GET profiles: the request is empty, and the response has the same
 * five sections under the same JSON names as the profile create and update requests.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("GET", "profiles")]
    public class GetProfileRequest : RequestBase<GetProfileResponse>
    {
        public GetProfileRequest()
        {

        }
    }
    public class GetProfileResponse : ResponseBase
    {
        [JsonProperty(PropertyName = "access_zones")]
        public List<AccessZone> AccessZones { get; set; } = default;

        /// <summary>
        /// Time profiles is a single object, not a list, unlike the other four sections.
        /// </summary>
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
