using System;

namespace Holders
{
    /// <summary>
    /// Converts one enum to another by numeric value, as the file handler does between the
    /// database's drive/error/module kinds and the controller's (ControllerFileTransfer converts
    /// the drive type the same way).
    /// </summary>
    internal static class EnumConversions
    {
        internal static T ToEnumValue<T>(this Enum value) where T : struct
        {
            return (T)Enum.ToObject(typeof(T), Convert.ToInt64(value));
        }

        /// <summary>False, leaving result as it is, when the value names no member of T.</summary>
        internal static bool TryParseTo<T>(this Enum value, ref T result) where T : struct
        {
            object converted = Enum.ToObject(typeof(T), Convert.ToInt64(value));
            if (!Enum.IsDefined(typeof(T), converted))
            {
                return false;
            }
            result = (T)converted;
            return true;
        }
    }
}
