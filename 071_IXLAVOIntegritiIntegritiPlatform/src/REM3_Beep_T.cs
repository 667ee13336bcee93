/*
 * Beep codes for REM3, explicitly numbered 3 and 4.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum REM3_BEEP_T : byte
    {
        REM3_4BEEPS = 3,
        REM3_LONG_BEEP = 4
    }
}
