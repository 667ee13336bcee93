using System;

namespace App.Schematics
{
    /// <summary>
    /// Facts about the connected Integriti system that the entity descriptors read.
    /// </summary>
    public static class IntegritiData
    {
        /// <summary>
        /// The connected system's version; a new connection reports 1.1.0.0 until the real version
        /// is known, and versions with minor 0 or 1 hide no firmware-restricted columns.
        /// </summary>
        public static Version FirmwareVersion { get; set; } = new Version(1, 1, 0, 0);
    }
}
