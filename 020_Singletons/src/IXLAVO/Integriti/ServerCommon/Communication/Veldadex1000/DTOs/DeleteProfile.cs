/*
 * Request type for a POST to profiles, with the same route and JSON names as the create request,
 * plus the empty delete and update response types.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("POST", "profiles")]
    public class DeleteProfileRequest : RequestBase<DeleteProfileResponse>
    {
        public DeleteProfileRequest()
        { }

        /// <summary>
        /// Each property here is get-only and always returns null, so every field of this request
        /// is null and none of them can be assigned.
        /// </summary>
        [JsonProperty(PropertyName = "access_zones")]
        public List<AccessZone> AccessZones => default;

        [JsonProperty(PropertyName = "time_profiles")]
        public TimeProfiles TimeProfiles => default;

        [JsonProperty(PropertyName = "access_rights")]
        public List<AccessRight> AccessRights => default;

        [JsonProperty(PropertyName = "locked_devices")]
        public List<LockedDevice> LockedDevices => default;

        [JsonProperty(PropertyName = "profiles")]
        public List<Profile> Profiles => default;
    }

    public class DeleteProfileResponse : ResponseBase
    {

    }

    public class UpdateProfileResponse : ResponseBase
    {

    }
}
