using System;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Firmware version rules the firmware forms share.
    /// </summary>
    public static class FirmwareVersions
    {
        /// <summary>
        /// Controllers must be on this version (25.1.0, which improved firmware validation) before
        /// they can be updated to a newer one.
        /// </summary>
        public static readonly Version MinimumFirmwareVersion = new Version(25, 1, 0);

        /// <summary>An uploaded file belongs to no single controller, so every controller can use it.</summary>
        public static void SetDefaultOwnership(ref ControllerFileDataObject file)
        {
            file.ControllerID = 0L;
        }
    }
}
