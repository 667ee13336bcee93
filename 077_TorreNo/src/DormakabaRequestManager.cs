/*
 * Manages an XML-over-HTTP session with a Dormakaba server for one configured device. Connect
 * builds a Basic-authenticated HttpRequestManager from the device name and password, then loads
 * the server's clients into a dictionary keyed by client name. Most other methods build a
 * DormakabaHelperCommand from a command string and optional client and stream names, send it
 * through SendXmlRequest, and either cast the answer's Content to typed objects or compare its
 * return code with "OK". CheckConfiguredSettings checks the device's client, stream and gateway
 * stream names against the loaded clients and throws descriptive exceptions. Connect must run
 * before any request, and only Connect or UpdateConfiguration refresh the client dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integration.Util;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    public partial class DormakabaRequestManager
    {
        /// <summary>
        /// Created in Connect and disposed in Disconnect, so it is null until Connect has run.
        /// </summary>
        private HttpRequestManager httpRequestManager;
        private DormakabaDeviceData deviceData;
        /// <summary>
        /// Server clients keyed by ClientName; null before Connect or when the CLIENT_GET answer
        /// was null.
        /// </summary>
        private Dictionary<string, DormakabaClient> clients;
        private LoggingOracle logger;
        private const string SendXmlPath = "/send_xml";
        private bool connected = false;
        /// <summary>
        /// Keyed by actuator RealGUID: whether any gateway reports an active join for it, and the
        /// JoinGatewayName of the first gateway that listed it.
        /// </summary>
        private Dictionary<Guid, (bool sessionActuatorActive, string usedGatewayName)> actuatorResultCache = new Dictionary<Guid, (bool, string )>();


        /// <summary>
        /// Only stores its inputs; no request can be sent until Connect has created the HTTP
        /// manager.
        /// </summary>
        public DormakabaRequestManager(DormakabaDeviceData deviceData, LoggingOracle loggingOracle)
        {
            this.deviceData = deviceData;
            logger = loggingOracle;
        }

        public bool Connected { get => connected; private set => connected = value; }
        public Dictionary<string, DormakabaClient> Configuration { get => clients; }

        public void Connect()
        {

            // Basic credentials are "name:password" encoded as UTF-8 bytes, then Base64 encoded
            // for the Authorization header.
            byte[] bytes = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", deviceData.Name, deviceData.Password));

            httpRequestManager = new HttpRequestManager(logger, deviceData, HttpRequestManager.DataFormat.XML, HttpRequestManager.AuthenticationType.Basic)
            {
                IncludeXmlDeclaration = true
            };

            httpRequestManager.ContentMediaType = HttpRequestManager.MediaType.Application;
            httpRequestManager.SetDefaultRequestHeaders(new List<(string, string)> { ("Authorization", "Basic " + Convert.ToBase64String(bytes)) });


            // Connected is set before the clients are loaded, so it stays true even when
            // LoadClients returns null.
            Connected = true;
            clients = LoadClients();
        }

        public void CheckConfiguredSettings()
        {
            // A null client list means the CLIENT_GET answer was null, so no client can be looked
            // up.
            if (clients == null)
            {
                throw new Exception("The connection to the Dormakaba server was successful, but the device \"" + deviceData.Name + "\" is not on the server. Please check the settings of the device and the \"Monitoring Station Client\".");
            }

            // Order matters: the two stream checks index clients by ClientName and would throw
            // KeyNotFoundException if ValidateClientConfigured had not already passed.
            ValidateClientConfigured();
            ValidateGatewayStream();
            ValidateControlStream();
        }

        private void ValidateClientConfigured()
        {
            if (String.IsNullOrWhiteSpace(deviceData.ClientName))
            {
                throw new Exception("The device setting field \"Client Name\" should not be empty. Please check the device settings and set to the name, that is configured in the \"Monitoring Station Client\".");
            }

            if (!clients.TryGetValue(deviceData.ClientName, out DormakabaClient client))
            {

                throw new Exception("The device is not a configured client on the server. Please check device settings and your \"Monitoring Station Client\".");
            }
        }

        private void ValidateGatewayStream()
        {
            if (String.IsNullOrWhiteSpace(deviceData.StreamName))
            {
                throw new Exception("The device setting field \"Stream Name\" should not be empty. Please check the device settings and set to the name, that is configured in the \"Monitoring Station Client\".");
            }

            // Despite its name, this method checks StreamName, filtering the client's streams with
            // IsSerialMatch.
            if (!clients[deviceData.ClientName].Streams.Where(IsSerialMatch).Any())
            {
                throw new Exception("The device with the configured stream name \"" + deviceData.StreamName + "\"is not configured as an \"Access and Alarm Stream\" type on the server. Please check device settings and your \"Monitoring Station Client\".");
            }
        }

        private void ValidateControlStream()
        {
            if (String.IsNullOrWhiteSpace(deviceData.GatewayStreamName))
            {
                throw new Exception("The device setting field \"Gateway Stream Name\" should not be empty. Please check the device settings and set to the name, that is configured in the \"Monitoring Station Client\".");
            }

            // Checks GatewayStreamName, filtering the client's streams with IsNameMatch.
            if (!clients[deviceData.ClientName].Streams.Where(IsNameMatch).Any())
            {
                throw new Exception("The device with the configured gateway stream name \"" + deviceData.GatewayStreamName + "\"is not configured as an \"Gateway Stream\" type on the server. Please check device settings and your \"Monitoring Station Client\".");
            }
        }

        public void Disconnect()
        {
            Connected = false;
            // Requires an earlier Connect, since httpRequestManager is null until then.
            httpRequestManager.Dispose();
        }

        private Dictionary<string, DormakabaClient> LoadClients()
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Command = "CLIENT_GET";
            // CLIENT_GET without a Client value.
            DormakabaHelperAnswer answer = SendXmlRequest(command);

            if (answer == null)
            {
                logger.WriteToLog(LogLevel.Error, $"The device \"{deviceData.Name}\" is not present in the server configuration " +
                                                                 $"in \"\"{deviceData.Address}\"\".\n" +
                                                                 $"Please check the device and server settings.");

                return null;
            }

            // ToDictionary throws if two clients share a ClientName or if a ClientName is null.
            return answer.Content.Cast<DormakabaClient>().ToDictionary(x => x.ClientName);
        }

        public void UpdateConfiguration()
        {
            clients = LoadClients();
        }

        public void UpdateJoinStates()
        {
            var gateways = ReadJoinStates();
            if (gateways is null)
            {
                // When the server returns no gateways, the previous cache is kept unchanged.
                return;
            }

            IEnumerable<DormakabaActuator> allActuators = gateways.SelectMany(gateway => gateway.Actuators);

            // A new dictionary replaces the old one, so actuators missing from this read drop out
            // of the cache.
            actuatorResultCache = new Dictionary<Guid, (bool, string)>();

            foreach (var actuator in allActuators)
            {
                // ToUpper makes the comparison case-insensitive, so "active" and "Active" both
                // count as active.
                bool localSessionState = actuator.JoinState.ToUpper().Equals("ACTIVE");
                // An actuator listed under several gateways is merged by OR. For example, if
                // gateway A reports "INACTIVE" and gateway B reports "ACTIVE", the entry becomes
                // (true, A's name), because the gateway name is never overwritten.
                if (actuatorResultCache.TryGetValue(actuator.RealGUID, out (bool anySessionActive, string usedGatewayName) returnValue))
                {
                    returnValue.anySessionActive |= localSessionState;
                    actuatorResultCache[actuator.RealGUID] = returnValue;
                }
                else
                {
                    actuatorResultCache[actuator.RealGUID] = (localSessionState, actuator.JoinGatewayName);
                }
            }

        }

        public List<DormakabaGateway> ReadJoinStates()
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Client = deviceData.ClientName;
            command.Command = "GET_JOIN_1";
            DormakabaHelperAnswer answer = SendXmlRequest(command);

            // Both a null answer and empty or null Content give null, which UpdateJoinStates
            // treats as "no update".
            if (answer is null)
            {
                return null;
            }
            else if (answer.Content is null || !answer.Content.Any())
            {
                return null;
            }


            return answer.Content.Cast<DormakabaGateway>().ToList();
        }

        public DormakabaClient[] ReadAllClients()
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Command = "CLIENT_GET";
            // Unlike LoadClients, this does not check the answer for null, so a null answer
            // surfaces as an exception.
            return SendXmlRequest(command).Content.Cast<DormakabaClient>().ToArray();
        }

        public DormakabaClient ReadClient(string clientName)
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Command = "CLIENT_GET";
            command.Client = clientName;
            // With a client name set, the server answer is cast and the first client, or null for
            // empty Content, is returned.
            return SendXmlRequest(command).Content.Cast<DormakabaClient>().FirstOrDefault();
        }

        internal bool IsJoinActive(string streamName)
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Client = deviceData.ClientName;
            command.Stream = streamName;
            // Sends UNJOIN_GATEWAY for the given stream of the configured client; the result is
            // true only when the returncode equals "OK" exactly, case included.
            command.Command = "UNJOIN_GATEWAY";

            return SendXmlRequest(command).result.returncode == "OK";
        }

        internal bool IsJoinRaised(string streamName)
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Client = deviceData.ClientName;
            command.Stream = streamName;
            // Sends CUTOVER_GATEWAY; true only for the exact returncode "OK".
            command.Command = "CUTOVER_GATEWAY";

            return SendXmlRequest(command).result.returncode == "OK";
        }

        public DormakabaStream ReadStream(string clientName, string streamName)
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Command = "STREAM_GET";
            command.Client = clientName;
            command.Stream = streamName;
            return SendXmlRequest(command).Content.Cast<DormakabaStream>().FirstOrDefault();
        }

        public bool ReadGatewayStreamStatus()
        {
            DormakabaHelperCommand command = new DormakabaHelperCommand();
            command.Command = "STREAM_STATUS";
            command.Client = deviceData.ClientName;
            command.Stream = deviceData.GatewayStreamName;
            // Queries STREAM_STATUS for the gateway stream; any returncode other than "OK" yields
            // false.
            return SendXmlRequest(command).result.returncode == "OK";
        }

        public DormakabaStream GetUpdatedStream(bool gatewayStream = false)
        {
            // Throws on invalid settings before any lookup. The streams come from the cached
            // clients, so call UpdateConfiguration first to see current server data.
            CheckConfiguredSettings();
            if (clients is null || !clients.TryGetValue(deviceData.ClientName, out DormakabaClient client))
            {

                logger.WriteToLog(LogLevel.Error, $"Device setting {(gatewayStream ? "Gateway " : " ")}Stream \"{(gatewayStream ? deviceData.GatewayStreamName : deviceData.StreamName)}\"" +
                                                                 $" can not server or the server is not running. Please check your \"Monitoring Station Client\" and start the stream " +
                                                                 $"\"{deviceData.ClientName}\"" +
                                                                 $"manually.");
                return null;
            }
            else if (!gatewayStream)
            {
                // false selects the device stream via IsSerialMatchForGateway, true selects the
                // gateway stream via IsNameMatchForGateway; both return null when no stream
                // matches.
                return client.Streams.Where(IsSerialMatchForGateway).FirstOrDefault();
            }
            else
            {
                return client.Streams.Where(IsNameMatchForGateway).FirstOrDefault();
            }
        }

        public bool CheckKeyplanExists(string keyplanName)
        {
            // Reads the cached clients without reloading; clients must not be null here.
            if (!clients.TryGetValue(deviceData.ClientName, out DormakabaClient client))
            {
                return false;
            }

            // Only the AccessAndAlarmStream whose StreamName equals the device's StreamName
            // (ordinal, case-sensitive) is searched.
            var accessAndAlarmStream = client.Streams.Where(x => x.mDormakabaStreamType.Equals(DormakabaStream.DormakabaStreamType.AccessAndAlarmStream) && x.StreamName.Equals(deviceData.StreamName)).FirstOrDefault();

            if (accessAndAlarmStream is null)
            {
                return false;
            }

            if (accessAndAlarmStream.KeyPlans is not null)
            {
                if (accessAndAlarmStream.KeyPlans.Any())
                {
                    // A plan matches by Name or by its Index as text. For example, "3" matches a
                    // plan with Index 3 whatever its Name is. Null or empty KeyPlans fall through
                    // to false.
                    return accessAndAlarmStream.KeyPlans.Where(keyPlan => keyPlan.Name.Equals(keyplanName) ||
                                                                         keyPlan.Index.ToString().Equals(keyplanName))
                                                       .Any();
                }
            }

            return false;
        }
    }
}
