/*
 * Builds a uniform display record for either a server instance or a workstation. A server's online
 * state and statistics come straight from the server record. A workstation has no heartbeat of its
 * own, so its statistics text is built from login counters, and its heartbeat time is taken from
 * its latest login attempt. Online status is then judged from that time against the current UTC
 * clock. Properties with no workstation equivalent, such as CPU cores and memory, stay 0 for
 * workstations.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class SupportDataNodeInfo
    {
        public SupportDataNodeInfo()
        {
        }

        public SupportDataNodeInfo(ServerInstance si)
        {
            ID = si.ID;
            HostName = si.HostName;
            NodeType = si.ServerType.ToString();
            OSVersion = si.OSVersion;
            DotNetVersion = si.DotNetVersion;
            TimeZoneInfo = si.TimeZoneInfo;
            IpAddresses = String.Join(", ", si.IPAddresses);
            Stats = si.ServiceStats;
            CPUCores = si.ProcessorCores;
            TotalMemoryMB = si.TotalMemoryMB;
            HeartbeatTime = si.Heartbeat;
            // Online status is simply the inverse of the server record's own offline check.
            IsOnline = !si.IsOffline();
        }

        public SupportDataNodeInfo(Workstation w)
        {
            ID = w.ID;
            HostName = w.HostName;
            // Appends ", Reserved" when the workstation holds a reserved client seat.
            NodeType = "Workstation" + ( w.HasReservedClientSeat ? ", Reserved" : "");
            OSVersion = w.OSVersion;
            DotNetVersion = w.DotNetVersion;
            TimeZoneInfo = w.TimeZoneInfo;
            IpAddresses = w.IPAddress;
            Stats = $"Successful Logins: {w.LastSuccessfulLogin}. Last Successful Login: {w.LastSuccessfulLoginDate}. Failed Logins: {w.LastFailedLogin}. Last Failed Login: {w.LastFailedfulLoginDate}.";
            // Uses the later of the last successful and last failed login as the heartbeat, so any
            // login attempt counts as activity.
            HeartbeatTime = new[] {w.LastSuccessfulLoginDate, w.LastFailedfulLoginDate}.Max();
            // Online means a login attempt within the last five minutes, compared against UtcNow.
            // For example, a last attempt at 12:00 UTC counts as online until 12:05.
            IsOnline = HeartbeatTime.AddMinutes(5) > DateTime.UtcNow;
        }

        [ReadOnly(true)]
        [DisplayName("ID")]
        public Guid ID { get; set; }

        [ReadOnly(true)]
        [DisplayName("Host Name")]
        public string HostName { get; set; }

        [ReadOnly(true)]
        [DisplayName("Node Type")]
        public string NodeType { get; set; }

        [ReadOnly(true)]
        [DisplayName("OS Version")]
        public string OSVersion { get; set; }

        [ReadOnly(true)]
        [DisplayName("Dot Net Version")]
        public string DotNetVersion { get; set; }

        [ReadOnly(true)]
        [DisplayName("IP Addresses")]
        public string IpAddresses { get; set; }

        [ReadOnly(true)]
        [DisplayName("Time Zone")]
        public string TimeZoneInfo { get; set; }

        [ReadOnly(true)]
        [DisplayName("Stats")]
        public string Stats { get; set; }

        [ReadOnly(true)]
        [DisplayName("CPU Cores")]
        public int CPUCores { get; set; }

        [ReadOnly(true)]
        [DisplayName("Total Memory MB")]
        public int TotalMemoryMB { get; set; }

        [ReadOnly(true)]
        [DisplayName("Heartbeat Time")]
        public DateTime HeartbeatTime { get; set; }

        [ReadOnly(true)]
        [DisplayName("Is Online")]
        public bool IsOnline { get; set; }

        public override string ToString()
        {
            return HostName + " : " + NodeType + " : " + (IsOnline ? "Online" : "Offline") + ".";
        }
    }
}
