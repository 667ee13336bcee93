// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SkyTunnelCTProgramming
    {
        public const string TCP_1 = nameof(PrimaryTcpOptions);

        public const string TCP_2 = nameof(SecondaryTcpOptions);

        public const string CLIENT_CODE = nameof(Client_Code);

        public const string CID_MAP = nameof(CidMap);

        public const string DIALLER_FORMAT = nameof(Format);

        public const string SKY_TUNNEL_BACKUP_INPUT = nameof(BackupInput);

        public const string SKY_TUNNEL_FAIL_INPUT = nameof(FailInput);

        public const string REPORTING_ATTEMPTS = nameof(MaxReportingAttempts);

        public const string REVIEW_FILTER = nameof(ReviewFilter);

        [Column()]
        public bool AccSkyEnable { get; set; }

        public const string ACC_SKY_ENABLE = nameof(AccSkyEnable);

        [Column()]
        public bool AccSkyUplinkEnable { get; set; }

        public const string ACC_SKY_UPLINK_ENABLE = nameof(AccSkyUplinkEnable);

        [Column()]
        public bool FailSkySendEmergency { get; set; }

        public const string FAIL_SKY_SEND_EMERGENCY = nameof(FailSkySendEmergency);

        [Column()]
        public bool BackupControllerTimerReporting { get; set; }

        public const string BACKUP_CONTROLLER_TIMER_REPORTING = nameof(BackupControllerTimerReporting);

        [Column()]
        public bool ReportSkyOff { get; set; }

        public const string REPORT_SKY_OFF = nameof(ReportSkyOff);

        [Column()]
        public bool InhibitSkyTunnelPrimary { get; set; }

        public const string INHIBIT_SKYTUNNEL_PRIMARY = nameof(InhibitSkyTunnelPrimary);

        [Column()]
        public bool SkyOption1 { get; set; }

        public const string SKY_OPTION_1 = nameof(SkyOption1);

        [Column()]
        public bool SkyOption2 { get; set; }

        public const string SKY_OPTION_2 = nameof(SkyOption2);

        [Column()]
        public bool SkyOption3 { get; set; }

        public const string SKY_OPTION_3 = nameof(SkyOption3);

        [Column()]
        public string DnisNumber { get; set; }

        public const string DNIS_NUMBER = nameof(DnisNumber);
    }
}
