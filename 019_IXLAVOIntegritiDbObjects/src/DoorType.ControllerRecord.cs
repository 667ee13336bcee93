// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class DoorType
    {
        [Column()]
        public byte AccessGrantedActions_GeneralFlags { get; set; }

        [Column()]
        public byte AccessGrantedActions_GeneralFlags2 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AreaEntryAndExitFlags { get; set; }

        [Column()]
        public byte AccessGrantedActions_AreaEntryAndExitFlags2 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AlternateCredentialModeFlags1 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AlternateCredentialModeFlags2 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AlternateCredentialModeFlags3 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AlternateCredentialModeFlags4 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AlternateCredentialModeFlags5 { get; set; }

        [Column()]
        public byte AccessGrantedActions_AlternateCredentialModeFlags6 { get; set; }

        [Column()]
        public byte ExitGrantedActions_GeneralFlags { get; set; }

        [Column()]
        public byte ExitGrantedActions_GeneralFlags2 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AreaEntryAndExitFlags { get; set; }

        [Column()]
        public byte ExitGrantedActions_AreaEntryAndExitFlags2 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AlternateCredentialModeFlags1 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AlternateCredentialModeFlags2 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AlternateCredentialModeFlags3 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AlternateCredentialModeFlags4 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AlternateCredentialModeFlags5 { get; set; }

        [Column()]
        public byte ExitGrantedActions_AlternateCredentialModeFlags6 { get; set; }

        [Column()]
        public byte DoorTypeFlags { get; set; }

        [Column()]
        public byte DoorTypeFlags2 { get; set; }

        [Column()]
        public byte DoorTypeFlags3 { get; set; }

        [Column()]
        public byte DoorTypeFlags4 { get; set; }

        [Column()]
        public byte TimeSecs_HoldOpenActuationDuration { get; set; }

        [Column()]
        public byte TimeSecs_HoldOpenWarningDuration { get; set; }
    }
}
