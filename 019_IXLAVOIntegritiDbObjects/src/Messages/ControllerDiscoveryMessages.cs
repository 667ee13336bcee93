/*
 * Defines the request messages a client sends to controller discovery: start a scan, abort a scan,
 * connect to a controller and abort a connect. Each class overrides Type with one fixed
 * RequestType value, so a receiver holding the shared base can tell the requests apart. All data
 * is in settable properties, filled in after the parameterless constructor. Which properties
 * matter depends on the chosen DiscoveryType or connection Path, as the grouping comments show.
 */
using System;
using PostSharp.Patterns.Model;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    [Serializable]
    public class MsgRequestScan : MsgControllerDiscoveryRequestBase
    {
        #region Types

        /// <summary>
        /// Underlying values are None 0, Auto 1, ScanRange 2, ScanSubnet 3. The later names are
        /// aliases that share those values, so converting between the two naming schemes by numeric
        /// value loses nothing.
        /// </summary>
        public enum DiscoveryTypes
        {
            None,
            Auto,
            ScanRange,
            ScanSubnet,
            /// <summary>
            /// Alias of Auto (value 1). Because of this, formatting value 1 with ToString may give
            /// either name, so code that compares names rather than values can miss a match.
            /// </summary>
            ScanAvailableNetworks = Auto,

            // names the controller server's (015) discovery uses
            UNSOLICITED_BROADCAST = Auto,
            CONTROLLER_IP_RANGE = ScanRange,
            CONTROLLER_EXACT_IP = ScanSubnet
        }

        #endregion

        #region Constructor

        public MsgRequestScan() { }

        #endregion Constructor

        #region Properties
 
        /// <summary>
        /// Fixed per class: every MsgRequestScan reports Scan, whatever its DiscoveryType.
        /// </summary>
        public override RequestType Type => RequestType.Scan;

        /// <summary>
        /// Selects which of the address fields below are read: ScanRange uses IPAddress, and
        /// ScanSubnet also uses SubnetMask and NumHosts.
        /// </summary>
        public DiscoveryTypes DiscoveryType { get; set; }
        public bool DiscoverAlternateNetworks { get; set; }

        // Scan Range and Subnet
        public string IPAddress { get; set; }

        // Scan Subnet Only
        public string SubnetMask { get; set; }
        public int NumHosts { get; set; }

        #endregion Properties
    }

    public class MsgAbortDiscovery : MsgControllerDiscoveryRequestBase
    {
        public MsgAbortDiscovery() { }

        public override RequestType Type => RequestType.Abort;
    }

    [Serializable]
    public class MsgConnectRequest : MsgControllerDiscoveryRequestBase
    {
        #region Types

        /// <summary>
        /// ServerAuthentication is 0 and UserPin is 1. Integriti and Direct are aliases of these
        /// same values, so a default-constructed request uses ServerAuthentication.
        /// </summary>
        public enum AuthenticationType
        {
            ServerAuthentication,
            UserPin,

            // The connect form: through the Integriti server, or directly with the user's PIN.
            Integriti = ServerAuthentication,
            Direct = UserPin
        }

        #endregion

        #region Constructor

        public MsgConnectRequest() { }

        #endregion Constructor

        #region Properties

        public override RequestType Type => RequestType.Connect;

        /// <summary>
        /// The connection type picks the field group that applies: the IP, COM or GSM properties
        /// below.
        /// </summary>
        public Controller.ConnectionTypes Path { get; set; }

        public string ControllerSerialNumber { get; set; }

        public Controller.ConflictResolutionModes DataSyncMode { get; set; }

        public string ControllerName { get; set; }

        public int SiteID { get; set; }

        public Guid ServerID { get; set; }

        public int ControllerID { get; set; }

        // IP
        public string ControllerIPAddress { get; set; }

        public string ServerIPAddress { get; set; }

        public string ServerPortForwardPort { get; set; }

        // COM
        public string COMPort { get; set; }
        public string ConfigurationString { get; set; }

        // GSM
        public string TelephoneNumber { get; set; }

        // Skypatrol Specific
        public AuthenticationType AuthType { get; set; }
        public string SkyPassword { get; set; }
        public string UserName { get; set; }
        public string PIN { get; set; }

        public bool PersistLoginCredentials { get; set; }
        #endregion
    }

    [Serializable]
    public class MsgAbortConnectRequest : MsgControllerDiscoveryRequestBase
    {
        #region Constructor

        public MsgAbortConnectRequest() { }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// A separate request type from Connect, so cancelling a connection attempt is not handled
        /// as a new connect request.
        /// </summary>
        public override RequestType Type => RequestType.AbortConnect;

        /// <summary>
        /// Paired with COMPort so that a serial connect attempt can be identified by its port.
        /// </summary>
        public Controller.ConnectionTypes Path { get; set; }

        //Serial Connect
        public string COMPort { get; set; }
        #endregion
    }
}
