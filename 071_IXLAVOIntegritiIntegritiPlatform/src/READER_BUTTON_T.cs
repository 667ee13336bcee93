using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum READER_BUTTON_T : byte
    {
        /// <summary>
        /// Break glass values are placed around the standard button events, not sent alone.
        /// </summary>
        READER_BUTTON_REX, /*Standard Button*/
        READER_BUTTON_REN, /*Standard Button*/
        READER_BUTTON_REN_BREAK_GLASS, /*Always inserted at the middle of the pair of button events.*/
        READER_BUTTON_REN_BREAK_GLASS_RESTORE /*Always inserted after break glass at the end of the pair.*/
    }
}
