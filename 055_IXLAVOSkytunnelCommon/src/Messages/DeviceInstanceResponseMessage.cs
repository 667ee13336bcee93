/*
 * Answer message tagged SKY_DEVICE_INSTANCE_RESPONSE. It repeats the request's connection type and
 * device id and adds a SkyTunnelInstanceInfo and a last-disconnect time. The constructor sets all
 * four values, which are kept in plain backing fields behind read-write properties with no checks.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class DeviceInstanceResponseMessage
        : BaseMessage
    {
        #region Private Members

        private ConnectionType _DeviceType;
        private string _DeviceId;
        private SkyTunnelInstanceInfo _ConnectedInstance;
        /// <summary>
        /// A DateTime that is not nullable, so "no time" can only be expressed through some chosen
        /// DateTime value.
        /// </summary>
        private DateTime _LastDisconnectTime;
        #endregion

        #region Constructor

        /// <summary>
        /// There is no parameterless form, so every creator must supply all four values. A null
        /// instance or id is stored unchanged.
        /// </summary>
        public DeviceInstanceResponseMessage(ConnectionType deviceType, string deviceId, SkyTunnelInstanceInfo connectedInstance, DateTime lastDisconnectTime)
        {
            this.DeviceType = deviceType;
            this.DeviceId = deviceId;
            this.ConnectedInstance = connectedInstance;
            this.LastDisconnectTime = lastDisconnectTime;
        }

        #endregion

        #region Public Methods

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_DEVICE_INSTANCE_RESPONSE;
        }
        #endregion

        #region Public Properties

        public ConnectionType DeviceType
        {
            get
            {
                return this._DeviceType;
            }
            set
            {
                this._DeviceType = value;
            }
        }

        public string DeviceId
        {
            get
            {
                return this._DeviceId;
            }
            set
            {
                this._DeviceId = value;
            }
        }

        public SkyTunnelInstanceInfo ConnectedInstance
        {
            get
            {
                return this._ConnectedInstance;
            }
            set
            {
                this._ConnectedInstance = value;
            }
        }

        public DateTime LastDisconnectTime
        {
            get
            {
                return this._LastDisconnectTime;
            }
            set
            {
                this._LastDisconnectTime = value;
            }
        }  

        #endregion
    }
}
