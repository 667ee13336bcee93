using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum REN_MODE_T : byte
    {
        /// <summary>
        /// New modes must go before REN_MODE_MAX, which marks the count.
        /// </summary>
        REN_MODE_STANDARD,      /* press button to make request zero seconds */
        REN_MODE_BREAK_GLASS,   /* hold button x+ seconds to make request */
        REN_MODE_PRIVACY_TOGGLE,   /* entry REN: press to turn output ON, press to turn OFF; exit REN uses REN_MODE_STANDARD */
        REN_MODE_ACCESS_TOGGLE, /* press to turn OUTPUT ON then press again within x seconds to turn OUTPUT OFF, else auto off */
        REN_MODE_APARTMENT_TOGGLE,  /* tap to turn output ON, tap and hold to turn OUTPUT OFF - used to take a call */
        REN_MODE_SHOW_STATE,    /* when reader and state on, resets all overrides and drops back into norm operation
                                   when reader and state off, sets "off" override on any qualifying devices that have state */
        REN_MODE_MAX            /* if you add a mode, need to add MAXIMUM MODIFICATION real, here!  */
    }
}
