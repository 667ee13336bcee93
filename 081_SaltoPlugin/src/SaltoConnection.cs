using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace SaltoPlugin
{
    /// <summary>
    ///     Object holding the required information to connect to a Salto device.
    /// </summary>
    public class SaltoConnection
    {
        #region Local Variables

        /// <summary>
        /// The TCP Client connected to the Salto System.
        /// </summary>
        private TcpClient _client;
        
        /// <summary>
        /// The status flag of if the TCP/IP Client is running.
        /// </summary>
        private bool _running;

        /// <summary>
        /// The Device Data object holding the connection configuration.
        /// </summary>
        private SaltoGenericDeviceData _saltoDeviceData;

        /// <summary>
        /// Receives log entries and information frames for every connection success, failure and
        /// request exception.
        /// </summary>
        private IHostInterface _hostInterface;

        /// <summary>
        ///     The callback used to report the connection status.
        /// </summary>
        private SaltoPluginDescription.ConnectionStatus _connectionStatus;

        /// <summary>
        ///     The string format used to retrieve a Cardholder based on their Card Serial Number (CSN).
        /// </summary>
        private const string SaltoCardCsnStringType = "STP/00/{0}/";

        /// <summary>
        ///     The XML Prolog used by the SALTO XML API.
        /// </summary>
        private const string SaltoApiProlog = @"<?xml version=""1.0"" encoding=""ISO-8859-1""?>";

        /// <summary>
        ///     The lock guarding requests sent over the TCP Client.
        /// </summary>
        private object _lockObj = new object();

        #endregion

        /// <summary>
        ///     The default constructor.
        /// </summary>
        /// <param name="deviceData">Integriti's configuration data for the SALTO System.</param>
        /// <param name="hostInterface">The Host Interface to use for reporting.</param>
        /// <param name="status">The status object controlled by SaltoPluginDescription.</param>
        public SaltoConnection(SaltoGenericDeviceData deviceData, IHostInterface hostInterface, SaltoPluginDescription.ConnectionStatus status)
        {
            // The status callback is stored, not invoked, so construction alone never reports the
            // device as online or offline.
            _connectionStatus = status;
            _saltoDeviceData = deviceData;
            _hostInterface = hostInterface;
        }

        #region Public Functions

        /// <summary>
        ///     Returns if this Connection is still running.
        /// </summary>
        public bool Running { get { return _running; } }

        /// <summary>
        ///     Start the TCP Client and connect to the SALTO.
        /// </summary>
        /// <returns>True if successful. False if not.</returns>
        public bool Connect()
        {
            // Any exception here, including a refused or unresolved address, leaves the connection
            // marked not running and reports the device offline.
            try
            {
                // Ensure there is no client already running.
                ResetTcpClient();

                // Set the socket to send keep-alive signals.
                _client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);

                // Connect to the system.
                _client.Client.Connect(_saltoDeviceData.Address, _saltoDeviceData.Port);

                // Status is reported only after the socket connect returns, so a failed connect
                // never shows as online.
                _connectionStatus(DeviceState.Online, "");
                _hostInterface.Report(new InformationFrame(string.Format("SALTO | Connected | ID: {0}", _saltoDeviceData.Address), new List<DeviceInfo>(), EventCategory.Connection));

                // Set last, so requests cannot be sent until the connect has succeeded.
                _running = true;
                return true;
            }
            catch (Exception ex)
            {
                _hostInterface.Report(LoggingLevel.Severe, string.Format("SALTO | Connection Failed | ID: {0} | Ex: {1}, StackTrace: {2}", _saltoDeviceData.Address, ex.Message, ex.StackTrace));
                _connectionStatus(DeviceState.Offline, ex.Message);
                _hostInterface.Report(new InformationFrame(string.Format("SALTO | Connection Failed | ID: {0} | Message: {1}", _saltoDeviceData.Address, ex.Message), new List<DeviceInfo>(), EventCategory.Connection));
                return false;
            }


        }

        /// <summary>
        ///     Close the TCP Client.
        /// </summary>
        public void Close()
        {
            // Each level is checked because Close may run before the first Connect or after a
            // failed one.
            if (_client != null)
            {
                if (_client.Client != null)
                {
                    if (_client.Connected)
                        _client.GetStream().Close();
                }
                _client.Close();
            }
        }

        /// <summary>
        ///     Dispose of the existing TCP Client object and create a new one.
        /// </summary>
        public void ResetTcpClient()
        {
            // A closed TcpClient cannot be reconnected, so a new instance is needed for every
            // connect attempt.
            Close();
            _client = new TcpClient();
        }

        /// <summary>
        ///     Send a request to the connected SALTO System.
        /// </summary>
        /// <param name="xmlRequest">The XML Request String to send to the SALTO API.</param>
        /// <returns>An XML Document return containing the API's response.</returns>
        public XmlDocument SendSaltoRequest(string xmlRequest)
        {
            try
            {
                // Before a successful connect an empty document is returned instead of throwing,
                // so callers must handle a document with no root.
                if (!_running) return new XmlDocument();
                // Serialises requests so one request's frame and reply cannot interleave with
                // another's on the shared stream.
                lock (_lockObj)
                {
                    // Encode request to a Byte Array.
                    var request = Encoding.GetEncoding("ISO-8859-1").GetBytes(SaltoApiProlog + xmlRequest); // the prolog is required by salto.

                    // Encode the request length stuff.
                    var requestInfo = Encoding.ASCII.GetBytes(string.Format("{0:00000000}", request.Length));

                    // Fetch the Stream.
                    var stream = _client.GetStream();

                    // Write the Frame Length, followed by the request to the Stream.
                    stream.Write(requestInfo, 0, requestInfo.Length);
                    // The frame is an eight-digit zero-padded length followed by the body; for
                    // example a 123-byte body is sent as "00000123" then the body.
                    stream.Write(request, 0, request.Length);

                    // Replies spanning several reads are gathered by reading until the XML body is
                    // complete or the socket is closed.
                    var buf = new byte[524288];
                    var totalBytes = 0;
                    string responseStr = "";
                    int bytesRead;
                    do
                    {
                        // Read in the Response into the buffer.
                        bytesRead = _client.GetStream().Read(buf, 0, buf.Length);
                        totalBytes += bytesRead;
                        // Encode the response into a string - Specify the Number of Bytes so any trailing spaces are removed.
                        responseStr += Encoding.GetEncoding("ISO-8859-1").GetString(buf, 0, bytesRead);
                    } while (bytesRead > 0 && !IsCompleteResponse(responseStr));

                    // Count the characters of the response until we hit a '/' 3 times. 
                    var slashCount = 3;
                    // Counts the characters before the third '/' in the reply; for "ab/cd/ef/<x/>"
                    // this is 8, so the XML starts at index 9.
                    var bytesToIgnore = responseStr.TakeWhile(a => (slashCount -= ('/' == a ? 1 : 0)) > 0).Count();

                    // Create an XML Document with the response string.
                    var responseXml = new XmlDocument();
                    // If the reply has fewer than three slashes, the count spans the whole string
                    // and Substring throws, which ends in the catch below.
                    responseXml.LoadXml(responseStr.Substring(bytesToIgnore + 1)); // Substring 1 character ahead to remove the trailing slash.
                    return responseXml;
                }
            }
            catch (Exception ex)
            {
                // Any socket, framing or XML parse failure is logged both as a severe log entry
                // and as a connection event.
                _hostInterface.Report(LoggingLevel.Severe, string.Format("SALTO | Exception whilst querying the API. Ex: {0}, StackTrace: {1}", ex.Message, ex.StackTrace));
                _hostInterface.Report(new InformationFrame(string.Format("SALTO | Exception. ID: {0} | Ex: {1}", _saltoDeviceData.Address, ex.Message), new List<DeviceInfo>(), EventCategory.Connection));


                // Listeners are told of a disconnect on every failed request, even when the
                // failure came from parsing rather than the socket.
                RaiseOnDisconnect();
                return new XmlDocument();
            }
        }

        #endregion

        /// <summary>
        ///     Returns true when the XML after the third '/' of the reply parses.
        /// </summary>
        private static bool IsCompleteResponse(string responseStr)
        {
            var slashCount = 3;
            var bytesToIgnore = responseStr.TakeWhile(a => (slashCount -= ('/' == a ? 1 : 0)) > 0).Count();
            if (bytesToIgnore >= responseStr.Length) return false;
            try
            {
                new XmlDocument().LoadXml(responseStr.Substring(bytesToIgnore + 1));
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        #region Events

        /// <summary>
        ///     The event raised when the SALTO System connection disconnects.
        /// </summary>
        public event EventHandler OnDisconnect;

        /// <summary>
        ///     Raise the OnDisconnect event.
        /// </summary>
        private void RaiseOnDisconnect()
        {
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the call.
            var handler = OnDisconnect;
            if (handler != null)
                handler(this, null);
        }

        #endregion
    }
}
