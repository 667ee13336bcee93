/*
 * Copies a discovered Sifer reader's serial number, description, last update time, module id and
 * module from the DbObjects entity of the same name into this type.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class DiscoveredSiferReader
    {
        /// <summary>
        /// existingReader must not be null, because each of its members is read directly. InUse and
        /// Availability are not copied from it and stay false and null until a caller sets them.
        /// </summary>
        public DiscoveredSiferReader(DbObjects.DiscoveredSiferReader existingReader)
        {
            this.SerialNumber = existingReader.SerialNumber;
            this.Description = existingReader.Description;
            this.LastUpdate = existingReader.LastUpdate;
            this.ModuleID = existingReader.ModuleID;
            this.Module = existingReader.Module;
        }

        [IRDescription("Serial Number of this reader")]
        [IRDisplayName("Serial Number")]
        [SiferSerialAttribute]
        public string SerialNumber { get; set; }
        [IRDisplayName("Description")]
        public string Description { get; set; }
        [IRDisplayName("Last Update")]
        public DateTime LastUpdate { get; set; }
        public long ModuleID { get; set; }
        [IRDisplayName("3rd Entity")]
        public LANModuleBase Module { get; set; }
        public bool InUse { get; set; }
        [IRDisplayName("Availability")]
        public string Availability { get; set; }
    }
}
