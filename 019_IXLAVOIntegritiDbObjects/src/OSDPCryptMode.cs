using System;
using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the OSDP crypt mode to use when communicating with a device.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum OSDPCryptMode : byte
    {
        /// <summary>
        /// The default cypher to use when encrypting when talking with the specified device (no key).
        /// </summary>
        [IRDescription("Default (OSDP Standard)")]
        Default = 0,

        /// <summary>
        /// DorteVio Enhanced Crypt is a proprietary encryption scheme.
        /// </summary>
        [IRDescription("Custom (DorteVio Enhanced)")]
        Custom = 1,

        /// <summary>
        /// Communications is not encrypted.
        /// </summary>
        [IRDescription("None")]
        None = 2,

        /// <summary>
        /// The user specifies a 16-character hex key.
        /// </summary>
        [IRDescription("User Programmed Key")]
        UserProgrammedKey = 3,

    }
}
