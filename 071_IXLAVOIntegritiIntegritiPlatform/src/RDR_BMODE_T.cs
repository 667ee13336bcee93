using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Backup transmit mode for report state changes.
    /// </summary>
    public enum RDR_BMODE_T : byte
    {
        /// <summary>
        /// Zero means no backup transmission, so a zero-filled record disables it.
        /// </summary>
        TR_BACKUP_NONE,

        TR_BACKUP_FIRST2 = 1,

        TR_BACKUP_CACHE = 2
    }
}
