namespace IXLAVO.Integriti.DbObjects 
{
    /// <summary>
    /// Values come from declaration order, so NotSupported is 0 and the default for an unset field.
    /// </summary>
    public enum DevicePropertySupportMode
    {
        /// <summary>
        /// Integriti server does not support this property
        /// </summary>
        NotSupported,
        /// <summary>
        /// Integriti server supports this property, but is not required/mandated by Integriti server
        /// </summary>
        Supported,
        /// <summary>
        /// Integriti server requires this property to function properly
        /// </summary>
        Required,

        // The name the device creation falls back to when a plugin gives no value.
        None = NotSupported
    }
}
