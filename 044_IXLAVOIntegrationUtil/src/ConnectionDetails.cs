using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using App.Instances;
using IXLAVO.Integration.Common;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Base record for one connection. Equality and hashing use Id only, so two instances with the
    /// same Id count as the same key in dictionaries and sets, whatever their Device or map holds.
    /// </summary>
    public abstract class ConnectionDetails
    {
        /// <summary>
        /// Ensure this is set to true when use a new code. It should never be false.
        /// This setting exists for protocol intefaces which have customer sites un-upgraded generation of settings.
        /// i.e., They have many generation of Dahua DVR connection settings.
        /// </summary>
        bool useLegacyEventProperties = TransitionHelpers.ShouldUseLegacyEventProperties();

        private Guid id;

        private DeviceInfo device;

        private LoggingOracle loggingOracle;

        public Guid Id
        {
            get => id;
            set => id = value;
        }

        public DeviceInfo Device
        {
            get => device;
            set => device = value;
        }

        public LoggingOracle LoggingOracle
        {
            get => loggingOracle;
            set => loggingOracle = value;
        }

        /// <summary>
        /// Starts empty rather than null, so callers can add entries without a null check. The
        /// setter accepts any replacement.
        /// </summary>
        private Dictionary<object, DeviceInfo> deviceMap = new Dictionary<object, DeviceInfo>();
        public Dictionary<object, DeviceInfo> DeviceMap
        {
            get => deviceMap;
            set => deviceMap = value;
        }

        /// <summary>
        /// Initial value is read from the feature flag when the instance is created. The setter can
        /// then override it for this connection.
        /// </summary>
        public bool UseLegacyEventProperties
        {
            get => useLegacyEventProperties;
            set => useLegacyEventProperties = value;
        }

        /// <summary>
        /// Changing Id while the instance is held in a hashed collection breaks lookups, because
        /// the hash code follows Id.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj is ConnectionDetails other)
            {
                return other.Id.Equals(this.Id);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Leaves Device and LoggingOracle null and Id as Guid.Empty until set.
        /// </summary>
        [Obsolete("Please use another constructor in new code for null safety.")]
        protected ConnectionDetails()
        {
        }

        /// <summary>
        /// Intended for backward compatibility for UseLegacyEventProperties == true scenarios
        /// Always initialise protocol interface with an instance of LoggingOracle from InterfaceAppLogic.cs
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        protected ConnectionDetails(DeviceInfo device, LoggingOracle loggingOracle)
        {
            // Device is checked before Id is read from it. This keeps Id equal to the device's Id,
            // so connection equality follows the device's identity.
            this.Device = device ?? throw new ArgumentNullException("device");
            this.Id = device.ID;
            this.LoggingOracle = loggingOracle ?? throw new ArgumentNullException("loggingOracle");
        }
    }
}
