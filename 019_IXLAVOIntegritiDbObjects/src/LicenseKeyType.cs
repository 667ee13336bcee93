namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines types of license keys.
    /// </summary>
    public enum LicenseKeyType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        None = 0,
        /// <summary>
        /// Controller License
        /// </summary>
        ControllerLicense = 1,
        /// <summary>
        /// Server Acivation
        /// </summary>
        ServerActivation = 2,
        /// <summary>
        /// Controller Connection
        /// </summary>
        ControllerConnection = 3,
        /// <summary>
        /// Software License
        /// </summary>
        SoftwareLicense = 4,
        /// <summary>
        /// Normal (purchased) key
        /// </summary>
        Normal = 5,
        /// <summary>
        /// Subscription key
        /// </summary>
        Subscription = 6,
        /// <summary>
        /// The activation code stored with the product key (DatabaseUtilities.EnsureLicenseKey)
        /// </summary>
        LivenUp = ServerActivation
    }
}
