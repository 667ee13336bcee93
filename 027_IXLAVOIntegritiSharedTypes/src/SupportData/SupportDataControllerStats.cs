/*
 * Copies one VControllerStats row into a display object, field for field, with no conversion or
 * validation. The parameterless constructor leaves every property at its default so the object can
 * be filled through its setters. ControllerName uses the standard DisplayName attribute, while the
 * other visible properties use IRDisplayName from the translation namespace. Every property except
 * the hidden ControllerID is marked read-only for display. ToString gives a short name-and-serial
 * label.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class SupportDataControllerStats
    {
        public SupportDataControllerStats()
        {
        }

        /// <summary>
        /// Requires controllerStats to be non-null. Values pass through unchanged, so any oddities
        /// in the source row, such as negative minute counts, show up as they are.
        /// </summary>
        public SupportDataControllerStats(VControllerStats controllerStats)
        {
            // The source ID becomes ControllerID, which the Browsable attribute below hides from
            // display.
            ControllerID = controllerStats.ID;
            ControllerName = controllerStats.ControllerName;
            SerialNumber = controllerStats.SerialNumber;
            SiteName = controllerStats.SiteName;
            PartitionName = controllerStats.PartitionName;
            NumberOfItems = controllerStats.NumberOfItems;
            NumberGlobals = controllerStats.NumberGlobals;
            NumberPartitioned = controllerStats.NumberPartitioned;
            NumberLocalItems = controllerStats.NumberLocalItems;
            DirtyItems = controllerStats.DirtyItems;
            DirtyAurmUserItems = controllerStats.DirtyAurmUserItems;
            DirtyUserItems = controllerStats.DirtyUserItems;
            FirmwareVersion = controllerStats.FirmwareVersion;
            Created = controllerStats.Created;
            SyncMode = controllerStats.SyncMode;
            HardwareDBVersion = controllerStats.HardwareDBVersion;
            HardwareDailyWrites = controllerStats.HardwareDailyWrites;
            SoftwareDBVersion = controllerStats.SoftwareDBVersion;
            SoftwareAurmUserDBVersion = controllerStats.SoftwareAurmUserDBVersion;
            SoftwareUserDBVersion = controllerStats.SoftwareUserDBVersion;
            LastServer = controllerStats.LastServer;
            LastConnectTimeUTC = controllerStats.LastConnectTimeUTC;
            OfflineForMinutes = controllerStats.OfflineForMinutes;
            OnlineForMinutes = controllerStats.OnlineForMinutes;
            NumberOfWarnings = controllerStats.NumberOfWarnings;
        }

        /// <summary>
        /// Kept for identifying the controller in code but excluded from property browsing.
        /// </summary>
        [Browsable(false)]
        public int ControllerID { get; set; }

        [ReadOnly(true)]
        [DisplayName("Controller Name")]
        public string ControllerName { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Serial Number")]
        public string SerialNumber { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Site")]
        public string SiteName { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Partition")]
        public string PartitionName { get; set; }

        /// <summary>
        /// Item counts are plain integers taken straight from the stats row; this class does not
        /// check how they relate to one another.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Number of Items")]
        public int NumberOfItems { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Number of Global Items")]
        public int NumberGlobals { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Number of Partitioned Items")]
        public int NumberPartitioned { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Number of Local Items")]
        public int NumberLocalItems { get; set; }

        /// <summary>
        /// The dirty-item values are strings, not counts like the item totals above, so they are
        /// shown exactly as the source formats them.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Dirty Items")]
        public string DirtyItems { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Dirty AURM User Items")]
        public string DirtyAurmUserItems { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Dirty User Items")]
        public string DirtyUserItems { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Firmware Version")]
        public string FirmwareVersion { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Created")]
        public DateTime Created { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Sync Mode")]
        public string SyncMode { get; set; }

        /// <summary>
        /// Database versions and daily writes are 64-bit values copied directly from the source.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Hardware DB Version")]
        public long HardwareDBVersion { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Hardware Daily Writes")]
        public long HardwareDailyWrites { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Software DB Version")]
        public long SoftwareDBVersion { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Software AURM User DB Version")]
        public long SoftwareAurmUserDBVersion { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Software User DB Version")]
        public long SoftwareUserDBVersion { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Last Server Host Name")]
        public string LastServer { get; set; }

        /// <summary>
        /// Copied as is; this class does not check or convert the time's Kind.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Last Connect Time (UTC)")]
        public DateTime LastConnectTimeUTC { get; set; }

        /// <summary>
        /// Offline and online durations are whole minutes supplied by the source row, not computed
        /// here.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Offline For (Minutes)")]
        public long OfflineForMinutes { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Online For (Minutes)")]
        public long OnlineForMinutes { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Number of Warnings")]
        public int NumberOfWarnings { get; set; }


        public override string ToString()
        {
            // Yields "ControllerName : SerialNumber."; a null serial concatenates as empty, giving
            // for example "Main : .".
            return ControllerName + " : " + SerialNumber + ".";
        }
    }
}
