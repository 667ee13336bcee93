using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines types of supported RTLS assets.
    /// </summary>
    /// <remarks>
    /// An <see cref="RTLSAsset"/> object will, by default, operate as the first type, with various other properties 
    /// controlling the behaviour.
    /// </remarks>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RTLSAssetType
    {
        /// <summary>
        /// An object that is assumed to be carried by a person or worn by a thing.
        /// </summary>
        [IRDescription("User Device")]
        UserDevice,
        /// <summary>
        /// Must have an attached actuator.
        /// </summary>
        [IRDescription("Secure Device")]
        SecureDevice,
        /// <summary>
        /// Third and last type, value 2. A new type added before it would renumber it.
        /// </summary>
        [IRDescription("Movable Device")]
        MovableDevice
    }
}
