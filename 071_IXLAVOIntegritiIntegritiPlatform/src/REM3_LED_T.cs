/*
 * REM3 LED modes off, on, slow and fast, numbered 0 to 3.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum REM3_LED_T : byte
    {
        REM3_LED_OFF,
        REM3_LED_ON,
        REM3_LED_SLOW,
        REM3_LED_FAST
    }
}
