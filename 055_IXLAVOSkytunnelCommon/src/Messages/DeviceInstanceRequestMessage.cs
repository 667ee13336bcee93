/*
 * Asks about one device, named by its connection type and id, and is tagged
 * SKY_DEVICE_INSTANCE_REQUEST. DeviceInstanceResponseMessage carries the same two fields plus
 * instance data.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public class DeviceInstanceRequestMessage
        : BaseMessage
    {
        #region Private Members

        private ConnectionType _DeviceType;
        private string _DeviceId;
        #endregion

        #region Constructor

        /// <summary>
        /// This is the only constructor, so both values must be supplied. They go through the plain
        /// setters with no check, so a null id is stored as it is.
        /// </summary>
        public DeviceInstanceRequestMessage(ConnectionType deviceType, string deviceId)
        {
            this.DeviceType = deviceType;
            this.DeviceId = deviceId;
        }

        #endregion

        #region Public Methods

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_DEVICE_INSTANCE_REQUEST;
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

        #endregion
    }
}
