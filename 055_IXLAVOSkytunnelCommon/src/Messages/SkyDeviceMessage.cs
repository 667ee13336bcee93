/*
 * Two abstract bases for device-addressed messages. SkyDeviceMessage adds a Guid per instance and
 * a serial number to BaseMessage, and SkyDeviceResponse extends it with a result code and text.
 * Neither overrides PacketType, so concrete subclasses still supply it, and a response inherits
 * both the ID and the serial.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public abstract class SkyDeviceMessage
        : BaseMessage
    {
        #region Private Members

        private Guid _ID;
        private String _SerialNumber;

        #endregion
        #region Constructor

        public SkyDeviceMessage()
        {
            // Each construction draws a new Guid, so every instance starts with its own ID until
            // the setter replaces it.
            ID = Guid.NewGuid();
        }

        #endregion

        #region Public Properties

        public Guid ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        /// <summary>
        /// Sends the command to the device that has the matching serial number if it is connected to this server
        /// </summary>
        public String SerialNumber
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

        #region Public Methods

        #endregion
    }


    public abstract class SkyDeviceResponse
        : SkyDeviceMessage
    {
        #region Types

        /// <summary>
        /// The values are implicit, 0 to 7 in declared order (OK = 0, Failed = 7). Inserting or
        /// reordering members changes the numbers that any integer encoding carries.
        /// </summary>
        public enum ResponseCodes
        {
            OK,
            InvalidUsernameOrPassword,
            NoWebPermissions,
            InvalidVersion,
            Unlicensed,
            DeviceNotFound,
            FileNotFound,
            Failed
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Defaults to OK, the 0 value, so a response whose code is never set reports OK.
        /// </summary>
        private ResponseCodes _ResponseCode;
        private String _Message;
        #endregion
        #region Constructor

        protected SkyDeviceResponse()
        {
        }

        #endregion

        #region Public Properties

        public ResponseCodes ResponseCode
        {
            get
            {
                return _ResponseCode;
            }
            set
            {
                this._ResponseCode = value;
            }
        }

        public String Message
        {
            get
            {
                return this._Message;
            }
            set
            {
                this._Message = value;
            }
        }
        #endregion

        #region Public Methods

        #endregion
    }
}
