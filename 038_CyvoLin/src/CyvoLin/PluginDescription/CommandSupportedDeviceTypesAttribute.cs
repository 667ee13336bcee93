using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;


namespace CyvoLin.PluginDescription
{
    /// <summary>
    /// Used to indicate Indicate what device types are supported for a specific command
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CommandSupportedDeviceTypesAttribute : Attribute
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CommandSupportedDeviceTypesAttribute(DeviceType[] supportedDeviceTypes)
        {
            // The array is stored as given without copying, so later changes made to it by the
            // caller show through this property.
            SupportedDeviceTypes = supportedDeviceTypes;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// AllowMultiple is false, so each field carries one list that holds all of its supported
        /// device types.
        /// </summary>
        public DeviceType[] SupportedDeviceTypes { get; set; }


        #endregion

    }
}
