using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Values are positional from zero and stored on hardware, so new modes must be added at the
    /// end.
    /// </summary>
    public enum RDR_PINMODE_T : byte
    {
        /// <summary>
        /// No protocol - card or reader inop.
        /// </summary>
        RDR_PIN_NONE,

        /// <summary>
        /// Motorola Reader Protocol - card is never 32 bits, and has 128 bit pin.
        /// </summary>
        RDR_PIN_MOTO,

        /// <summary>
        /// HID - card is 32 bits, pin context dependent on card type in cards. If has mag stripe, its a different reader.
        /// </summary>
        RDR_PIN_HID,

        /// <summary>
        /// Magstripe - HID card. Card data is 32 bits, but pin context is virtually irrelevant.
        /// </summary>
        RDR_PIN_MR,

        /// <summary>
        /// Wiegand 26-Bit. 
        /// </summary>
        RDR_PIN_WIEG26,

        /// <summary>
        /// IXLAVO Weather.
        /// </summary>
        RDR_PIN_IRWEATHER,

        /// <summary>
        /// Wiegand 26-Bit Forced.
        /// </summary>
        RDR_PIN_FORCE_WIEG26
    }
}
