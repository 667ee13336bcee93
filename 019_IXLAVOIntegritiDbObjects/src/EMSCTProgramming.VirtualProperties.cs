/*
 * Adds settings properties to the EMS comms task programming record, a partial class mapped to a
 * table and registered under the EMS task type. Each member is a plain auto-property, and the
 * PostSharp NotifyPropertyChanged and Recordable aspects on the class raise change notifications
 * and record edits for every one of them.
 */
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(CommsTask.CommsTaskType.EMS)]
    [Table]
    [PostSharp.Patterns.Model.NotifyPropertyChanged]
    [PostSharp.Patterns.Recording.Recordable]
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        #region Virtual Properties
        #region Devices and Off Hour Groups
        public PermissionGroup HLICabinCleanerGroup { get; set; }
        /// <summary>
        /// Marked as a back reference, so PostSharp treats this group as a reference to a parent
        /// object rather than an owned child; the cabin cleaner group above has no such mark.
        /// </summary>
        [PostSharp.Patterns.Model.BackReference]
        public PermissionGroup HLIEmptyCarGroup { get; set; }
        #region HLI
        #region Call Types
        /// <summary>
        /// Each call type is stored as a single byte, limiting values to 0 through 255.
        /// </summary>
        public byte HLICallTypeVIP { get; set; }
        public byte HLICallTypeCabinCleaner { get; set; }
        public byte HLICallTypeEmptyCars { get; set; }
        public byte HLICallTypeRCGIF { get; set; }
        #endregion
        #region Modes
        public bool UseThyssenLegacyDefaultMask { get; set; }
        public bool UseThyssenLegacyAccessMask { get; set; }
        #endregion
        #endregion
        #endregion
        #region Otis Version Support
        public OTIS_Version Otis_Version { get; set; }
        public bool Otis_BackupServer { get; set; }
        #endregion
        #region Veldadex Version Support
        public VELDADEX_Version Veldadex_Version { get; set; }
        public long VeldadexPacingTimeTicks { get; set; }
        public bool VeldadexSourceControl { get; set; }
        #endregion
        #region Enums, Dictionaries and List Properties
        /// <summary>
        /// OTIS Offline Car Panel Settings
        /// </summary>
        public List<LiftFloor> OfflineCarPanels { get; set; }
        /// <summary>
        /// Neither panel list has an initializer, so both start null until assigned.
        /// </summary>
        public List<LiftFloor> OfflineDestinationPanels { get; set; }
        #endregion
        #endregion
    }
}
