/*
 * An ORM-mapped record of one sample of a server's CPU, memory, thread pool, connection pool and
 * review-rate figures. Constructors give each instance a new Guid key and the current time, and
 * the second one also ties it to a ServerInstance. Properties marked Column are stored, while the
 * two percentage properties have no setter or Column mark and are computed from the stored memory
 * values on each read.
 */
using IXLAVO.ORM.Mapping;
using System;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [IndexAttribute("IX_SnapshotTime", false, "SnapshotTime")]
    [IXLAVO.ORM.Mapping.Table]
    [EntityDisplayName("Server Performance Snapshot", "Server Performance Snapshots")]
    [Serializable]
    public class ServerPerformanceMonitoringSnapshot : IXLAVO.ORM.DBObject
    {
        #region Constructors

        public ServerPerformanceMonitoringSnapshot()
        {
            // The key is created in code, so a new snapshot has an identity before it is saved.
            this.ID = System.Guid.NewGuid();
            this.SnapshotTime = DateTimeOffset.Now;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so ID and SnapshotTime are set before Server is
        /// assigned.
        /// </summary>
        public ServerPerformanceMonitoringSnapshot(ServerInstance server) : this()
        {
            this.Server = server;
        }

        #endregion

        #region Columns

        [PrimaryKey]
        public Guid ID { get; set; }

        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [IRDisplayName("Server")]
        public ServerInstance Server { get; set; }

        [Column]
        [IRDisplayName("Total System Memory (MB)")]
        public Int32 TotalSystemMemoryMB { get; set; }


        [Column]
        [IRDisplayName("CPU Usage (Process)")]
        public Int32 ProcessCpuUsage { get; set; }

        [Column]
        [IRDisplayName("CPU Usage (Total)")]
        public Int32 TotalCpuUsage { get; set; }

        [Column]
        [IRDisplayName("RAM Usage (Process)")]
        public Int32 ProcessMemoryUsageMB { get; set; }

        [IRDisplayName("% RAM Usage (Process)")]
        public Int32 ProcessMemoryUsagePercent
        {
            get
            {
                // A zero total, as in a snapshot whose memory figures were never filled in, yields
                // 0 rather than a DivideByZeroException.
                if (TotalSystemMemoryMB == 0)
                    return 0;
                // Multiplies before dividing so integer division keeps whole percents: 1500 MB of
                // 8000 MB gives 150000 / 8000 = 18, the 18.75 truncated.
                return ProcessMemoryUsageMB * 100 / TotalSystemMemoryMB;
            }
        }

        [Column]
        [IRDisplayName("RAM Usage (Total)")]
        public Int32 TotalMemoryUsageMB { get; set; }

        [IRDisplayName("% RAM Usage (Total)")]
        public Int32 TotalMemoryUsagePercent
        {
            get
            {
                // Same zero guard and truncating formula as ProcessMemoryUsagePercent, applied to
                // total memory usage.
                if (TotalSystemMemoryMB == 0)
                    return 0;
                return TotalMemoryUsageMB * 100 / TotalSystemMemoryMB;
            }
        }

        [Column]
        [IRDisplayName("Review/Hour (Total)")]
        public Int32 TotalReviewRatePerHour { get; set; }

        [Column]
        [IRDisplayName("Review/Hour (Server)")]
        public Int32 ServerReviewRatePerHour { get; set; }

        [Column]
        [IRDisplayName("Thread Pool Busy")]
        public Int32 ThreadPoolBusy { get; set; }

        [Column]
        [IRDisplayName("Thread Pool Min")]
        public Int32 ThreadPoolMin { get; set; }

        [Column]
        [IRDisplayName("Thread Pool Min (IO)")]
        public Int32 ThreadPoolMinIO { get; set; }

        [Column]
        [IRDisplayName("Thread Pool Busy (IO)")]
        public Int32 ThreadPoolBusyIO { get; set; }

        [Column]
        [IRDisplayName("Total Threads In Use")]
        public Int32 TotalThreadsInUse { get; set; }

        [Column]
        [IRDisplayName("Active Connection Pools")]
        public Int32 NumberOfActiveConnectionPools { get; set; }

        [Column]
        [IRDisplayName("Pooled Connections")]
        public Int32 NumberOfPooledConnection { get; set; }

        [Column]
        [IRDisplayName("Active Connection Pool Groups")]
        public Int32 NumberOfActiveConnectionPoolGroups { get; set; }

        /// <summary>
        /// Defaults to DateTimeOffset.Now from the constructor, which keeps the local offset; the
        /// IX_SnapshotTime index is on this column.
        /// </summary>
        [Column]
        [IRDisplayName("Snapshot Time")]
        public DateTimeOffset SnapshotTime { get; set; }

        #endregion
    }
}
