/*
 * Abstract base that adds a device serial number to BaseMessage. It does not override PacketType,
 * so concrete subclasses such as the heartbeat messages supply the packet type.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public abstract class DeviceMessage
        : BaseMessage
    {
        #region Private Members

        private string _SerialNumber;

        #endregion

        #region Constructor

        protected DeviceMessage()
        {
        }

        #endregion

        #region Public Methods

        #endregion

        #region Public Properties

        public string SerialNumber
        {
            get
            {
                return this._SerialNumber;
            }
            set
            {
                this._SerialNumber = value;
            }
        }

        #endregion
    }
}
