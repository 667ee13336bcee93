// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule
    {
        [Column()]
        public ushort DaylightSavingsDelta { get; set; }

        [Column()]
        public ushort DaylightSavingsOffset { get; set; }

        [Column()]
        public ushort AcHoldOffSeconds { get; set; }

        [Column()]
        public ushort DefaultBatteryTestMinutes { get; set; }

        [Column()]
        public ushort WarnTime100ms { get; set; }

        [Column()]
        public ushort DualWaitSeconds { get; set; }

        [Column()]
        public ushort ThreeBadgeWaitSeconds { get; set; }

        [Column()]
        public ushort CardWaitSeconds { get; set; }

        [Column()]
        public ushort FaxBypassTimeSecs { get; set; }

        [Column()]
        public ushort RingCadenceTimeD100mSecs { get; set; }

        [Column()]
        public ushort ControllerId { get; set; }

        [Column()]
        public bool RadioOption0 { get; set; }

        [Column()]
        public bool RadioOption1 { get; set; }

        [Column()]
        public bool RadioOption2 { get; set; }

        [Column()]
        public bool RadioOption3 { get; set; }

        [Column()]
        public bool RadioOption4 { get; set; }

        [Column()]
        public bool RadioOption5 { get; set; }

        [Column()]
        public bool RadioOption6 { get; set; }

        [Column()]
        public bool RadioOption7 { get; set; }

        [Column()]
        public bool RadioOption8 { get; set; }

        [Column()]
        public bool RadioOption9 { get; set; }

        [Column()]
        public bool RadioOption10 { get; set; }

        [Column()]
        public bool P2PEnabled { get; set; }

        [Column()]
        public bool P2PUseDhcp { get; set; }

        [Column()]
        public bool P2PRestart { get; set; }

        [Column()]
        public bool P2PSecureDhcp { get; set; }

        [Column()]
        public bool OSDP2HzPolling { get; set; }

        [Column()]
        public bool OSDPAllowInstall { get; set; }

        [Column()]
        public bool OSDPHigherCommunicationSecurity { get; set; }

        [Column()]
        public bool OSDPRejectIncompatibleProducts { get; set; }

        [Column()]
        public bool OSDPAdditionalOption { get; set; }

        [Column()]
        public bool APBKeepProtected { get; set; }

        [Column()]
        public bool LancomReader { get; set; }

        [Column()]
        public bool PortSharingEnabled { get; set; }

        [Column()]
        public bool ReportWiegandHEX { get; set; }

        [Column()]
        public bool S321DisableBADGE { get; set; }

        [Column()]
        public bool S321DisableSRAC { get; set; }

        [Column()]
        public bool SoloFirstInMaster { get; set; }

        [Column()]
        public string P2PIpv6Address { get; set; }

        [Column()]
        public string SkyName { get; set; }

        [Column()]
        public string ClockAuthIpAddress1 { get; set; }

        [Column()]
        public string ClockAuthIpAddress2 { get; set; }

        [Column()]
        public int APIServerPortNumber { get; set; }

        /// <summary>Puts a lift car into the slot named LC1 to LC8.</summary>
        public void SetDevice(string name, LiftCar liftCar)
        {
            switch (name)
            {
                case "LC1": LiftCar1 = liftCar; break;
                case "LC2": LiftCar2 = liftCar; break;
                case "LC3": LiftCar3 = liftCar; break;
                case "LC4": LiftCar4 = liftCar; break;
                case "LC5": LiftCar5 = liftCar; break;
                case "LC6": LiftCar6 = liftCar; break;
                case "LC7": LiftCar7 = liftCar; break;
                case "LC8": LiftCar8 = liftCar; break;
            }
        }
    }
}
