/*
 * Request with no body of its own, identified only by its packet type; unlike DeviceStatusRequest
 * it carries no serial, so it names no single device.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public class BulkDeviceStatusRequest
        : BaseMessage
    {
        #region Private Members
        #endregion

        #region Constructor

        public BulkDeviceStatusRequest()
        {
        }

        #endregion

        #region Public Methods

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_BULK_DEVICE_STATUS_REQUEST;
        }       
        #endregion

        #region Public Properties
        #endregion
    }
}
