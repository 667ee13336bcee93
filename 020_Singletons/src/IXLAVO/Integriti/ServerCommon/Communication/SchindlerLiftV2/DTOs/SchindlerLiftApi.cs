using IXLAVO.Logging;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
    /// <summary>
    /// Routes of the lift access API that SchindlerLiftApiClient calls, relative to the settings'
    /// REST API address. The callers fix only their names and how they join: collection routes end
    /// with a separator so an id can follow, ExternalId is the segment before a user's id, and
    /// ExternalSystemTypeLiftServer is the suffix after an id.
    /// </summary>
    internal static class SchindlerEndpoints
    {
        internal const string PingUrl = "ping";
        internal const string UsersUrl = "users/";
        internal const string ExternalId = "external-id/";
        internal const string Publish = "users/publish";
        internal const string HolidaysUrl = "holidays/";
        internal const string PermissionGroupsUrl = "permission-groups/";
        internal const string TimePatternsUrl = "time-patterns/";
        internal const string ZonesUrl = "zones";
        internal const string AccessTemplatesUrl = "access-templates";
        internal const string ElevatorsUrl = "elevators";
        internal const string TerminalsUrl = "terminals";
        internal const string ExternalSystemTypeLiftServer = "?externalSystemType=LIFT_SERVER";
    }

    /// <summary>A card shown to the lift system for a decision (SchindlerLiftClient.CanUserAccess).</summary>
    public class UserPublish
    {
        [JsonProperty("identity")]
        public UserIdentity UserIdentity { get; set; }
        [JsonProperty("reason")]
        public string Reason { get; set; }
    }
}

namespace Orion
{
    /// <summary>The log CertificateLoader writes to, joined to the server's log.</summary>
    internal static class Logger
    {
        internal static void Info(string message) => Log.Write(LogLevel.Info, message);
        internal static void Warning(string message) => Log.Write(LogLevel.Warning, message);
        internal static void Error(string message) => Log.Write(LogLevel.Error, message);
        internal static void LogException(System.Exception ex) => Log.WriteException(LogLevel.Error, ex, ex.Message);
    }
}
