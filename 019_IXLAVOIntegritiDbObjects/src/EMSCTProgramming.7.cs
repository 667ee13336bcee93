using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// NotNull, so a version is always stored even for non-Veldadex protocols.
        /// </summary>
        [UiType(5), Name("EMS/Veldadex Version")]
        [NotNull]
        public VELDADEX_Version VeldadexVersion { get; set; }
        #region ThyssenKrupp

        [Name("Direction Input")]
        [Nullable]
        [UiType(8, 1, 8, 1)]
        public Input ThyssenKruppDirectionInput { get; set; }
        #endregion

        #region HLI
        /// <summary>
        /// The display name in the Name attribute and the property name differ; renaming one does
        /// not change the other.
        /// </summary>
        [Name("HLI Dana's Fixed Events")]
        [NotNull]
        public bool HLIRyansFixedEvents { get; set; }

        [Name("HLI Mode 1 Fixed Events")]
        [NotNull]
        public bool HLIMode1AreasTermFixed { get; set; }

        [Name("HLI Mode 1 General Access Group")]
        [Nullable]
        [UiType(1)]
        public PermissionGroup HLIMode1GeneralAccessGroup { get; set; }
        #endregion
    }
}
