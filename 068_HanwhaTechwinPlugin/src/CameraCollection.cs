/*
 * Models a list of registered cameras, each described by channel, model, network address, ports,
 * address type and status, with explicit backing fields behind plain accessors. Neither class
 * checks anything, so ports, channels and strings take whatever value is assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HanwhaTechwinPlugin
{
    public class RegisteredCamerasCollection
    {
        /// <summary>
        /// Starts as an empty list so a new collection can be looped over at once, though the
        /// setter can still replace it, including with null.
        /// </summary>
        private List<RegisteredCamera> _registeredCameras = new List<RegisteredCamera>();
        public RegisteredCamerasCollection() { }
        public List<RegisteredCamera> RegisteredCameras
        {
            get { return _registeredCameras; }
            set { _registeredCameras = value; }
        }
    }

    public class RegisteredCamera
    {
        private int _channel;
        private string _model;
        private string _ipAddress;
        /// <summary>
        /// The device port and the HTTP port below are stored independently and never compared.
        /// </summary>
        private int _devicePort;
        private int _httpPort;
        private string _addressType;
        private CameraStatus _status;

        public RegisteredCamera() { }

        public int Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public int DevicePort
        {
            get { return _devicePort; }
            set { _devicePort = value; }
        }

        public int HTTPPort
        {
            get { return _httpPort; }
            set { _httpPort = value; }
        }

        public string AddressType
        {
            get { return _addressType; }
            set { _addressType = value; }
        }

        public CameraStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
