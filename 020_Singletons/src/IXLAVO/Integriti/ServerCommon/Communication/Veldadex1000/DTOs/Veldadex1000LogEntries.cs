using System;
using IXLAVO.Integriti.DbObjects;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    // The access log fields that the VELDADEX 1K review (020 ElevatorLogReview, AccessLogWatcher,
    // VeldadexAccessLogPoller) reads; JSON names follow the folder's snake_case.
    public abstract partial class AccessLogEntryBase
    {
        [JsonProperty(PropertyName = "time")]
        public DateTime Time { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "priority")]
        public ReviewBase.Priorities Priority { get; set; }
    }

    /// <summary>A lift access session opened by a person's media at a terminal.</summary>
    public class SessionOpenLogEntry : AccessLogEntryBase
    {
        [JsonProperty(PropertyName = "access_session")]
        public int SessionId { get; set; }

        /// <summary>The person's id in the lift system (the Integriti user's id), when the media is known.</summary>
        [JsonProperty(PropertyName = "person_id")]
        public int? UserId { get; set; }

        [JsonProperty(PropertyName = "area")]
        public int AreaId { get; set; }

        [JsonProperty(PropertyName = "terminal")]
        public int TerminalId { get; set; }

        [JsonProperty(PropertyName = "media_id")]
        public string RawCode { get; set; }

        [JsonProperty(PropertyName = "cabin")]
        public string Cabin { get; set; }

        [JsonIgnore]
        public bool IsCabinEmpty => string.IsNullOrEmpty(Cabin);

        public override string GetArea()
        {
            return AreaId.ToString();
        }

        public override string GetLift()
        {
            return TerminalId.ToString();
        }
    }

    public partial class UnknownMediaLogEntry
    {
        [JsonProperty(PropertyName = "direction")]
        public string Direction { get; set; }
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    // What LiftConfigurationSync reads of the building configuration's languages and actions.
    public partial class Language
    {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "key")]
        public string Key { get; set; }
    }

    public partial class Action
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    // What ResponseException reports of a VELDADEX 1000 reply.
    public abstract partial class ResponseBase
    {
        [JsonProperty(PropertyName = "response_code")]
        public int ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }

    public partial class Context
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }

    /// <summary>The VELDADEX 1000 error codes ResponseException names (only "no error" is known here).</summary>
    public enum VeldadexErrorCode
    {
        None = 0
    }
}
