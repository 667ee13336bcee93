// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area
    {
        [Column()]
        public uint RearmQualifierSize { get; set; }

        [Column()]
        public uint RearmTimeS { get; set; }

        [Column()]
        public uint HoldUpConfirmationTimeS { get; set; }

        [Column()]
        public uint SoakTimeM { get; set; }

        [Column()]
        public uint EntryTimeS { get; set; }

        [Column()]
        public uint ExitTimeS { get; set; }

        [Column()]
        public uint PulseTimeS { get; set; }

        [Column()]
        public uint ConfirmationTimeM { get; set; }

        [Column()]
        public uint SirenTimeS { get; set; }

        [Column()]
        public uint HoldOffTimeS { get; set; }

        [Column()]
        public uint TestTimeS { get; set; }

        [Column()]
        public uint DeferTimeS { get; set; }

        [Column()]
        public uint WarnTimeS { get; set; }

        [Column()]
        public uint Arm2ndStageDelayS { get; set; }

        [Column()]
        public string Accode { get; set; }

        [Column()]
        public bool UsrArmingDeviceAddress { get; set; }

        [Column()]
        public bool DualRedWarnedArea { get; set; }

        [ManyToOne(ColumnName = "PendingIndAux_ID")]
        public Entity PendingIndAux { get; set; }

        [Column()]
        public bool ArmRequestFromKp { get; set; }

        [Column()]
        public bool ArmRequestFromDevs { get; set; }

        [Column()]
        public bool ArmRequestFromOps { get; set; }

        [Column()]
        public bool ArmRequestFromFobs { get; set; }

        [Column()]
        public bool ArmRequestFromSchedCtrl { get; set; }

        [Column()]
        public bool ArmRequestFromMob { get; set; }

        [Column()]
        public bool DisarmRequestFromOps { get; set; }

        [Column()]
        public bool DisarmRequestFromDevs { get; set; }

        [Column()]
        public bool AutoArmEnabled { get; set; }

        [Column()]
        public bool ArmTimerEnabled { get; set; }

        [Column()]
        public bool ArmTimerWarn { get; set; }

        [Column()]
        public bool VerifyOnEntry { get; set; }

        [Column()]
        public bool VerifyOnExit { get; set; }

        [Column()]
        public bool VerifyOnArm { get; set; }

        [Column()]
        public bool VerifyOnDisarm { get; set; }

        [Column()]
        public bool VerifyOnAlarm { get; set; }

        [Column()]
        public bool VerifyOnTamper { get; set; }

        [Column()]
        public bool ResetAccode { get; set; }

        [Column()]
        public bool A1RtnOnArmOut { get; set; }

        [Column()]
        public bool ArmWithZSTFault { get; set; }

        [Column()]
        public bool RemoteArm { get; set; }

        [Column()]
        public bool BlockObstructedTerminal { get; set; }

        [Column()]
        public bool ExitFaultWarn { get; set; }

        [Column()]
        public bool ArmWalkTestFault { get; set; }

        [Column()]
        public bool ArmOutputFault { get; set; }

        [Column()]
        public bool RemoteUnseal { get; set; }

        [Column()]
        public bool ArmSrqAlarm { get; set; }

        [Column()]
        public bool EntryFaultNotReady { get; set; }

        [Column()]
        public bool VisualIndication { get; set; }

        [Column()]
        public bool DetailedExitFault { get; set; }

        [Column()]
        public bool AllowZeroSeconds { get; set; }

        [Column()]
        public bool NormalFlashMode { get; set; }

        [Column()]
        public bool LED4Forced { get; set; }

        [Column()]
        public bool NoAlarmOutputOnSiren { get; set; }

        [Column()]
        public bool AlarmsNotViewed { get; set; }

        [Column()]
        public bool AreaAutoSet { get; set; }
    }
}
