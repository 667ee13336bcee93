using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reader purpose informs system on how reader should be managed and configured.
    /// </summary>
    public enum RDR_PURPOSE_T : byte
    {
        /// <summary>
        /// A reader that opens a door.
        /// </summary>
        RDR_PURPOSE_DOOR,

        /// <summary>
        /// A reader that configures a lift destination.
        /// </summary>
        RDR_PURPOSE_LIFT,

        /// <summary>
        /// A reader that logs the system into an application.
        /// </summary>
        RDR_PURPOSE_LOGON,

        /// <summary>
        /// A reader that toggles aliases.
        /// </summary>
        RDR_PURPOSE_AREA_TOGGLE,

        /// <summary>
        /// The locker purposes select the m_locker and m_lbank views of RDR_DATA_T.
        /// </summary>
        RDR_PURPOSE_LOCKER,

        RDR_PURPOSE_LOCKER_BANK,

        // The emulator's (006) name for the purpose of its default readers.
        RDR_PURP_COST_REDUCED = RDR_PURPOSE_DOOR,

        // 031's safe-deposit reader (its data read as a locker bank); a purpose of its own, as 031 keeps it apart from the locker bank reader, numbered after it
        RDR_PURPOSE_SAFE_DEPOSIT = RDR_PURPOSE_LOCKER_BANK + 1
    }
}
