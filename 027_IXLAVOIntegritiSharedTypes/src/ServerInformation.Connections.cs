/*
 * Describes a server's listening endpoints: each AddressFamilyConnectionInfo reports one address
 * family's endpoint, session limit, whether it is bound and started, and its current session
 * count. ServerInformation gathers these with the WSS endpoint, validation rules and sets of HTTP
 * and WSS connections.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes
{
    #region Class ConnectionInfo

    public class AddressFamilyConnectionInfo
    {
        public AddressFamilyConnectionInfo()
        {

        }
        #region Interface

        public AddressFamily Family { get; set; }

        public int SessionLimit { get; set; }
        public string EndPoint { get; set; }

        public bool Binded { get; set; }
        public bool Started { get; set; }

        public long CurrentSessions { get; set; }

        #endregion
    }

    #endregion


    #region Class ServerInformation

    public partial class ServerInformation
    {
        #region Construction

        public ServerInformation()
        {

        }

        #endregion

        #region Properties

        #region Interface

        public List<AddressFamilyConnectionInfo> Connection { get; set; }
        public string WSSEndPoint { get; set; }
        public List<IXLAVO.ORM.Entity.Validation.ValidationRule> ValidationRules { get; set; }
        /// <summary>
        /// Each connection is a tuple of a string and an int held in a HashSet, so a repeated pair
        /// is stored once.
        /// </summary>
        public HashSet<Tuple<string, int>> HTTPConnections { get; set; }
        public HashSet<Tuple<string, int>> WSSConnections { get; set; }

        #endregion

        #endregion
    }

    #endregion
}
