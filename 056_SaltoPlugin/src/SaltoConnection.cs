/*
 * Keeps one TCP connection to a Salto XS3 device and exchanges XML requests and replies over it,
 * each request preceded by a ten-character length field. Connect builds a fresh TcpClient under
 * the shared lock, marks the connection running and reports the device state. The send methods
 * build XElements and pass their unformatted text to SendXML. SendXML writes the framed bytes,
 * reads until the reply's XML parses, and returns the XML text, which DeserializeRequestResponse
 * turns into typed objects. A send error is logged, raises OnDisconnect and yields null, and
 * nothing is sent before Connect succeeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using IXLAVO.Integration.Extensions;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using static SaltoPlugin.SaltoPersistedConnection;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    public class SaltoConnection
    {
        private TcpClient _tcpClient;
        private bool _connected;
        private SaltoGenericDeviceData _deviceData;
        private readonly LoggingOracle _loggingOracle;
        /// <summary>
        /// Serializes socket creation and each request/reply exchange, so two callers cannot
        /// interleave their bytes on the stream.
        /// </summary>
        private object _objLock = new object();

        private readonly ConnectionStatus _deviceStatus;

        const string XML_HEADER = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>";


        public SaltoConnection(SaltoGenericDeviceData deviceData, LoggingOracle loggingOracle, ConnectionStatus status)
        {
            _deviceStatus = status;
            _deviceData = deviceData;
            _loggingOracle = loggingOracle;
        }

        public bool Running => _connected;
        public bool Connect()
        {
            try
            {
                lock (_objLock)
                {
                    // Each connect attempt uses a new client, so a closed or disposed one is never
                    // reused.
                    ResetTcpClient();

                    _tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                    _tcpClient.Client.Connect(_deviceData.Address, _deviceData.Port);
                }

                // Status and _connected are only updated after the socket connect returns without
                // throwing; on failure _connected keeps its previous value.
                _deviceStatus.SetConnectionState(DeviceState.Active, "");
                _loggingOracle.WriteToLog(LogLevel.Information, $"Connected to Salto XS3 device '{_deviceData.Name}'!");

                _connected = true;
                return true;
            }
            catch (Exception e)
            {
                _loggingOracle.WriteExceptionToLog($"Unable to connect to Salto XS3 device '{_deviceData.Name}'", e);
                _deviceStatus.SetConnectionState(DeviceState.Failed, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Closes the stream only while the socket is connected, then closes and disposes the
        /// client; _connected and the reported state are left as they are.
        /// </summary>
        public void Close()
        {
            if (_tcpClient != null)
            {
                if (_tcpClient.Client != null)
                {
                    if (_tcpClient.Connected)
                    {
                        _tcpClient.GetStream().Close();
                    }
                }

                _tcpClient.Close();
                _tcpClient.Dispose();
            }
        }

        public void ResetTcpClient()
        {
            // Callers must already hold _objLock, because the field is swapped for a new client;
            // debug builds check this.
            Debug.Assert(Monitor.IsEntered(_objLock));

            _tcpClient = new TcpClient();
        }

        #region Message Sending


        /// <summary>
        /// Builds the request from the deviceData argument rather than from the connection's own
        /// _deviceData.
        /// </summary>
        public SaltoGenericRequestResponse<SaltoParamsClass> SendSAMUpdateRequest(SaltoGenericDeviceData deviceData)
        {
            XElement xmlRequest = deviceData.GenerateSAMUpdateRequest();

            return DeserializeRequestResponse<SaltoGenericRequestResponse<SaltoParamsClass>>(SendXML(xmlRequest.ToString(SaveOptions.DisableFormatting)));
        }

        public SaltoGenericRequestResponse<T> SendSaltoGenericRequest<T>(XElement xmlRequest) where T : SaltoParamsClass
        {
            return SendSaltoGenericRequest<T>(xmlRequest.ToString(SaveOptions.DisableFormatting));
        }

        public SaltoGenericRequestResponse<T> SendSaltoGenericRequest<T>(string xmlRequest) where T : SaltoParamsClass
        {

            string responseXml = SendXML(xmlRequest);

            var response = DeserializeRequestResponse<SaltoGenericRequestResponse<T>>(responseXml);
            
            return response;
        }

        /// <summary>
        /// Pages through entities 256 at a time. The first request has an empty start ID, so no
        /// start element is sent. Each later page starts from the largest ID of the previous page,
        /// and the loop stops when a page reports end of file. Pages are collected and then cast to
        /// T.
        /// </summary>
        public List<T> ReadAllSaltoEntities<T>(List<(string id, string value)> readParameters,string requestNameType, string startFromIdElementName) where T : SaltoReadResponse
        {
            string lastFilterId = "";

            SaltoReadRequestResponse<T> response;

            var resultsList = new List<SaltoReadResponse>();
            do
            {
                response = SendSaltoReadRequest<T>(readParameters, requestNameType, startFromIdElementName, lastFilterId, 256);
                
                if (response == null)
                {
                    throw new Exception($"Unable to read all '{requestNameType}'. Response was " + $"{response?.Exception?.Code}/{response?.Exception?.Message}");
                }

                lastFilterId = response.Params.GetMaxID();
                resultsList.Add(response.Params);
            } while (!response.Params.IsEndOfFile);

            return resultsList.Cast<T>().ToList();
        }

        public SaltoReadRequestResponse<T> SendSaltoReadRequest<T>(List<(string id,string value)> readParameters, string requestNameType, string startFromIdElementName, string startingID, int maxCount) where T: SaltoReadResponse
        {
            // Builds
            // <ReadRequest><NameType>…</NameType><Params><MaxCount>n</MaxCount>…</Params></ReadRequest>,
            // with the optional start ID and then each read parameter as extra child elements of
            // Params.
            var reqParamsElement = new XElement("Params", new XElement("MaxCount", maxCount));

            if (!string.IsNullOrWhiteSpace(startingID))
            {
                reqParamsElement.Add(new XElement(startFromIdElementName, startingID));
            }

            foreach (var readParameter in readParameters)
            {
                reqParamsElement.Add(new XElement(readParameter.id,readParameter.value));
            }
            

            var readUsersElement = new XElement(
                "ReadRequest",
                new XElement("NameType", (requestNameType + "s")),
                reqParamsElement);

            string responseXml = SendXML(readUsersElement.ToString(SaveOptions.DisableFormatting));

            return DeserializeRequestResponse<SaltoReadRequestResponse<T>>(responseXml);
        }

        string SendXML(string xmlRequest)
        {
            try
            {
                // Returns null until Connect has succeeded, without touching the socket.
                if (!_connected)
                    return null;

                lock (_objLock)
                {
                    /* 
                       From 13.1.3 of the doco:   
                       "ASCII" encoding is recommended as text encoding.
                       ISO-8859-1, which the header declares, sends ASCII unchanged and keeps accented names.*/
                    byte[] msg = Encoding.GetEncoding("ISO-8859-1").GetBytes(XML_HEADER + xmlRequest);

                    /* From 13.1.3 of the doco:
                        The content characters should be left-value justified, and the field completed...
                        with space characters up to the maximum size of the field (ten characters) */
                    byte[] xmlContextLengthBytes =
                        Encoding.ASCII.GetBytes($"{msg.Length.ToString().PadLeft(10, ' ')}");

                    NetworkStream stream;
                    try
                    {
                        stream = _tcpClient.GetStream();
                    }
                    catch (ObjectDisposedException e)
                    {
                        _loggingOracle.WriteExceptionToLog(LogLevel.Debug, $"Unable to get Stream from TCP client.", e);
                        return null;
                    }
                    
                    // The length field must go out before the body, since the device reads it
                    // first to size the message.
                    stream.Write(xmlContextLengthBytes, 0, xmlContextLengthBytes.Length);
                    stream.Write(msg, 0, msg.Length);
                    // Await the response...  
                    var data = new Byte[512 * 1024];
                    Int32 read = 0;

                    var readBuffer = "";
                    // Keeps reading until the XML after the third '/' is complete or the socket
                    // closes, so a reply that arrives in several packets is read whole.
                    do
                    {
                        // Each read takes at most 512 KiB, and the text is appended until the
                        // reply parses or Read returns 0 because the peer closed.
                        read = _tcpClient.GetStream().Read(data, 0, data.Length);

                        readBuffer += Encoding.GetEncoding("ISO-8859-1").GetString(data, 0, read);
                    } while (read > 0 && !IsCompleteResponse(readBuffer));

                    int slashDepth = 3;

                    // Counts the characters before the third '/', so for "a/b/c/<X/>" the count is
                    // 5 and the substring from index 6 is "<X/>". If the socket closed before that
                    // point, the Substring or LoadXml throws and is handled by the catch below.
                    int xmlResponseSizeBytes = readBuffer.TakeWhile(x => (slashDepth -= x == '/' ? 1 : 0) > 0).Count();

                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml((readBuffer.Substring(xmlResponseSizeBytes+1)));
                    // Loading and re-reading InnerXml returns the reply as XML text without the
                    // framing.
                    return xmlDocument.InnerXml;
                }
            }
            catch (Exception e)
            {
                _loggingOracle.WriteExceptionToLog($"Unable to send data to Salto XS3 device '{_deviceData.Name}'", e);
                RaiseOnDisconnect();
                return null;
            }

        }
        #endregion

        /// <summary>
        /// Returns true when the XML after the third '/' of the reply parses.
        /// </summary>
        static bool IsCompleteResponse(string readBuffer)
        {
            int slashDepth = 3;
            int xmlResponseSizeBytes = readBuffer.TakeWhile(x => (slashDepth -= x == '/' ? 1 : 0) > 0).Count();
            // Having no third '/' yet makes the count equal the buffer length, so the reply is
            // treated as incomplete.
            if (xmlResponseSizeBytes >= readBuffer.Length)
                return false;
            try
            {
                new XmlDocument().LoadXml(readBuffer.Substring(xmlResponseSizeBytes + 1));
                return true;
            }
            catch (XmlException)
            {
                // A parse failure here means more data is still to come, so the read loop
                // continues.
                return false;
            }
        }

        public TResponse DeserializeRequestResponse<TResponse>(string responseXml) where TResponse : class
        {
            return IntegrationSerializeHelper.DeserializeItem<TResponse>(responseXml);
        }

        public event EventHandler OnDisconnect;


        private void RaiseOnDisconnect()
        {
            // Passes null as the event arguments.
            if (OnDisconnect != null)
                OnDisconnect(this, null);
        }
    }
}
