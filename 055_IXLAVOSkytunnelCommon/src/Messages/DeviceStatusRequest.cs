/*
 * Requests the status of the device named by Serial and is tagged SKY_DEVICE_STATUS_REQUEST.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class DeviceStatusRequest
        : BaseMessage
    {
        #region Private Members

        /// <summary>
        /// This class derives from BaseMessage rather than DeviceMessage, so the serial lives in
        /// this Serial property and not in SerialNumber. It stays null until set.
        /// </summary>
        private String _Serial;

        #endregion
        #region Constructor

        public DeviceStatusRequest()
        {
        }

        #endregion

        #region Public Properties

        public String Serial
        {
            get
            {
                return this._Serial;
            }
            set
            {
                this._Serial = value;
            }
        }

        #endregion

        #region Public Methods

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_DEVICE_STATUS_REQUEST;
        }

        #endregion
    }
}
