/*
 * Declares shared enumerations for the general tools: AES key sizes, flat-file layouts, service
 * start types, message significance levels and time interval units.
 */
namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// Each member's value equals its key length in bits, so casting to int gives 128, 192 or 256.
    /// </summary>
    public enum AesEncryptionKeySize { KeySize128 = 128, KeySize192 = 192, KeySize256 = 256 }
    public enum FlatFileFormat { Unknown, Delimited, FixedLength }
    public enum WindowsServiceStartType { Automatic, Manual, Disabled }
    public enum MessageSignificance { Unknown, Critical, Attention, Normal, None }
    public enum TimeInterval { None, Year, Quarter, Month, Week, Day, Hour, HalfHour, FifteenMinutes, Unknown }
}
