/*
 * One-byte LED and beep patterns for remote access module 2, numbered implicitly from 0.
 */
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Remote access module 2 LED states.
    /// </summary>
    public enum REM2_LED_T : byte
    {
        /// <summary>
        /// Values are positional: REM2_RED_ON_4BEEPS is 0 and REM2_YELLOW_GREEN_ALT_4BEEPS is 12,
        /// so inserting a member shifts every later value.
        /// </summary>
        REM2_RED_ON_4BEEPS,
        REM2_RED_SLOW_4BEEPS,
        REM2_RED_FAST_4BEEP,
        REM2_RED_FAST_ALARM_BEEP,

        REM2_GREEN_ON_4BEEPS,
        REM2_GREEN_ON_2BEEPS,
        REM2_GREEN_SLOW_4BEEPS,
        REM2_GREEN_FAST_4BEEPS,

        REM2_ORANGE_SLOW_4BEEPS,

        REM2_RED_ON_GREEN_ON_4BEEPS,
        REM2_RED_ON_GREEN_ON_2BEEPS,
        REM2_RED_GREEN_ALT_4BEEPS,
        REM2_YELLOW_GREEN_ALT_4BEEPS
    }
}
