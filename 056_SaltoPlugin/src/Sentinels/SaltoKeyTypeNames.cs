/*
 * Gives each SAM key type two fixed strings: an upper-case, underscored display name, and a
 * separate code that differs for two types. For example, MifareClassic gives "MIFARE_CLASSIC" and
 * "MIFARE", and MifarePlus gives "MIFARE_PLUS" and "MIFARE plus".
 */
using System;
using IXLAVO.Util;
using SaltoPlugin;

namespace Sentinels
{
    internal static class SaltoKeyTypeNames
    {
        public static string GetDisplayName(SaltoSAMKeyType saltoType)
        {
            switch (saltoType)
            {
                case SaltoSAMKeyType.MifareClassic:
                    return "MIFARE_CLASSIC";
                case SaltoSAMKeyType.MifarePlus:
                    return "MIFARE_PLUS";
                case SaltoSAMKeyType.Desfire:
                    return "DESFIRE";
                default:
                    throw new Exception("Unknown SAM key type " + saltoType.ToDescriptionString()); 
            }
        }
        
        /// <summary>
        /// Returns strings that match the display names only for Desfire. A value outside the three
        /// members, such as an integer cast to the enum, throws here just as in GetDisplayName.
        /// </summary>
        public static string GetCode(SaltoSAMKeyType saltoType)
        {
            switch (saltoType)
            {
                case SaltoSAMKeyType.MifareClassic:
                    return "MIFARE";
                case SaltoSAMKeyType.MifarePlus:
                    return "MIFARE plus";
                case SaltoSAMKeyType.Desfire:
                    return "DESFIRE";               
                default:
                    throw new Exception("Unknown SAM key type " + saltoType.ToDescriptionString());
            }
        }
    }
}
