/*
 * Enumerates card kinds, grouped by family: Mifare Classic, Mini, UltraLight, Plus, DESFire and
 * JCOP, then FeliCa, ISO 15693 and Type B.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SIFERHardwareInterface
{
    public enum CardType
    {
        /// <summary>
        /// Unknown has the value zero, so a default or unassigned CardType reads as Unknown.
        /// </summary>
        Unknown,
        Mifare_Classic_1K_CSN,
        Mifare_Classic_2K_CSN,
        Mifare_Classic_4K_CSN,
        Mifare_Mini_CSN,
        Mifare_UltraLight_CSN,
        Mifare_Plus_S_2K_CSN,
        Mifare_Plus_S_4K_CSN,
        Mifare_Plus_X_2K_CSN,
        Mifare_Plus_X_4K_CSN,
        Mifare_Plus_X_2K_7UID_CSN,
        Mifare_Plus_S_2K_7UID_CSN,
        Mifare_DESFIRE_EV1_CSN,
        Mifare_DESFIRE_EV1_SIFER,
        Mifare_JCOP_CSN,
        FELICA_JIS_X_6319_4_CSN,
        FELICA_NFC_FORUM_COMPLIANT,
        ISO_15693_CSN,
        TYPE_B_CSN,
        MIFARE_SIFER_CONFIG
    }
}
