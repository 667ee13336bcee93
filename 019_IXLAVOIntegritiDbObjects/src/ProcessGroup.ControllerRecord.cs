// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ProcessGroup
    {
        [Column()]
        public bool ProcessGroupNumber { get; set; }

        [Column()]
        public bool FailsafeCommunicationDuration { get; set; }

        [Column()]
        public bool HoldUpDuration { get; set; }

        [Column()]
        public bool DuressCodeForcePinDuration { get; set; }

        [Column()]
        public bool PostResetAbuseMessageInhibitLifeTime { get; set; }

        [Column()]
        public bool PsuLowValueFilter { get; set; }

        [Column()]
        public bool PsuHighValueFilter { get; set; }

        [Column()]
        public bool PsuCriticalLowValueFilter { get; set; }

        [Column()]
        public bool BatteryLowValueFilter { get; set; }

        [Column()]
        public bool BatteryCriticalLowValueFilter { get; set; }

        [Column()]
        public bool AmbientTemperatureLowValueFilter { get; set; }

        [Column()]
        public bool AmbientTemperatureHighValueFilter { get; set; }

        [Column()]
        public bool PagerGroupDelay { get; set; }

        [Column()]
        public bool OutputChangingDelay { get; set; }

        [Column()]
        public bool AutomationOutputSwingerDelay { get; set; }

        [Column()]
        public bool PreAlarmOutputSwingerDelay { get; set; }

        [Column()]
        public bool SingleSwingerInputsFilter { get; set; }

        [Column()]
        public bool SingleSwingerInputsFilter24H { get; set; }

        [Column()]
        public bool SingleSwingerEntryFilter24H { get; set; }
    }
}
