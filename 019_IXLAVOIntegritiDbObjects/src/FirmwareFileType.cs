/*
 * Firmware file kinds stored in a byte with explicit values: 0 to 7 for the base kinds, then
 * FontsEn at 50 and StringsEn at 100.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum FirmwareFileType : byte
    {
        [IRDescription("(None)")] None = 0,
        [IRDescription("Firmware")] Firmware = 1,
        [IRDescription("Sound")] Sound = 2,
        [IRDescription("Images")] Images = 3,
        [IRDescription("Fonts")] Fonts = 4,
        [IRDescription("Strings")] Strings = 5,
        [IRDescription("Capsense")] Capsense = 6,
        [IRDescription("Logos")] Logos = 7,
        /// <summary>
        /// These English variants are literal values and do not derive from Fonts (4) or Strings
        /// (5).
        /// </summary>
        [IRDescription("Fonts (English)")] FontsEn = 50,
        [IRDescription("Strings (English)")] StringsEn = 100,
    }
}
