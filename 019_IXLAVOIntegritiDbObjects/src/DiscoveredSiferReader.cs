/*
 * Describes a reader as a persisted database entity, keyed by its serial number, with reader type,
 * description, firmware version and last-update time stored as columns. It links to its attached
 * LAN module through the ModuleID column, and its site is taken from that module rather than
 * stored separately.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table]
    [EntityDisplayName("SIFER Reader", "SIFER Readers")]
    public class DiscoveredSiferReader : IXLAVO.ORM.DBObject, IPermissionableObject
    {
        [IRDescription("Serial Number of this reader")]
        [SiferSerial]
        [Column, PrimaryKey]
        [IRDisplayName("Serial Number")]
        public string SerialNumber { get; set; }

        [IRDisplayName("Site")]
        [ReadOnly(true)]
        [DelayLoad(false)]
        [ManyToOne(ColumnName = "Site_ID", CascadeDelete = CascadeType.None, CascadeUpdate = CascadeType.None)]
        public SiteKeyword Site
        {
            // The site is read from the attached module, so it is null whenever Module is null.
            get => Module?.Site;
            set
            {

            }
        }

        [IRDisplayName("Reader Type")]
        [Column]
        public ReaderHardwareType HardwareType { get; set; }

        [Column]
        public string Description { get; set; }

        [IRDisplayName("Last Update")]
        [Column]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// This column and the Module relation below use the same ModuleID column name.
        /// </summary>
        [Column]
        public long ModuleID { get; set; }

        [Column]
        [IRDisplayName("Firmware Version")]
        public string FirmwareVersion { get; set; }

        [ManyToOne(ColumnName = "ModuleID", NotEnforced = true) ]
        [IRDisplayName("Attached Module")]
        public LANModuleBase Module { get; set; }
    }
}
