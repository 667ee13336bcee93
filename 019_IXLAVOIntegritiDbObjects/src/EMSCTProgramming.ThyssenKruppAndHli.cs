/*
 * Holds the stored settings of an EMS comms task, mapped to a table by attributes and tagged with
 * the EMS task type. The settings fall into shared link values (version, online input, serial
 * port, protocol) and two protocol-specific sets, ThyssenKrupp and HLI. The fields of both sets
 * sit on the same record whichever protocol is chosen.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(CommsTask.CommsTaskType.EMS)]
    [Table]
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// NotNull, so a version is always stored even for non-Veldadex protocols.
        /// </summary>
        [UiType(5), Name("EMS/Veldadex Version")]
        [NotNull]
        public VELDADEX_Version VeldadexVersion { get; set; }

        [Name("Online Input")]
        [Nullable]
        [UiType(8, 1)]
        public Input OnlineInput { get; set; }

        [Name("RS232")]
        [Nullable]
        [UiType(8, 18)]
        public Rs232 Rs232 { get; set; }

        /// <summary>
        /// Required, so every record names a protocol.
        /// </summary>
        [Name("EMS Protocol")]
        [NotNull]
        public CommsTask.CtEmsProtocol EmsProtocol { get; set; }

        #region ThyssenKrupp
        [Name("ThyssenKrupp Global Lift")]
        [Nullable]
        [UiType(8, 21)]
        public LiftCar ThyssenKruppGlobalLift { get; set; }

        /// <summary>
        /// Kept as a plain long, so a new record holds zero until set.
        /// </summary>
        [Name("ThyssenKrupp Pace Time Ticks")]
        [NotNull]
        public long ThyssenKruppPaceTimeTicks { get; set; }

        [Name("Direction Input")]
        [Nullable]
        [UiType(8, 1, 8, 1)]
        public Input ThyssenKruppDirectionInput { get; set; }

        /// <summary>
        /// A non-null bool, so it stores false unless set.
        /// </summary>
        [Name("Default Floor")]
        [NotNull]
        public bool ThyssenKruppDefaultFloor { get; set; }
        #endregion

        #region HLI
        [Name("HLI Dana's Fixed Events")]
        [NotNull]
        public bool HLIRyansFixedEvents { get; set; }

        [Name("HLI Mode 1 Fixed Events")]
        [NotNull]
        public bool HLIMode1AreasTermFixed { get; set; }
        
        /// <summary>
        /// Nullable reference, so the group may be left unset.
        /// </summary>
        [Name("HLI VIP Group")]
        [Nullable]
        [UiType(1)]
        public PermissionGroup HLIVIPGroup { get; set; }

        [Name("HLI Mode 1 General Access Group")]
        [Nullable]
        [UiType(1)]
        public PermissionGroup HLIMode1GeneralAccessGroup { get; set; }
        #endregion
    }
}
