/*
 * Reset choice byte in which implicit numbering makes RESET_NO_CHANGE 0 and RESET_DEFAULT 1.
 */
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reset action
    /// </summary>
    public enum RESET_TYPE_T : byte
    {
        RESET_NO_CHANGE,
        RESET_DEFAULT
    }
}
