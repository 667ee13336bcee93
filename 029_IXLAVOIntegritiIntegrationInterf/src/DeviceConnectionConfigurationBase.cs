namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// The connection settings of a device that a plugin edits with the default configuration
    /// editor (IUseDefaultConfigurationEditor): where to connect and with which login.
    /// </summary>
    public class DeviceConnectionConfigurationBase
    {
        public DeviceConnectionConfigurationBase()
        {
        }

        public virtual string Address { get; set; }

        public virtual string Name { get; set; }

        public virtual string Password { get; set; }

        /// <summary>
        /// Called by the client before the settings are saved; a plugin's settings class throws
        /// here when its values cannot be used.
        /// </summary>
        public virtual void ValidateConfiguration()
        {
        }
    }
}
