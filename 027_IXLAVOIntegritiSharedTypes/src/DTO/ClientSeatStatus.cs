/*
 * Tracks how client connections are spread over licensed seats. ClientSeatStatus holds the seat
 * lists and the connections that occupy no seat, and it searches them for connections by the same
 * operator. Each ClientSeatUsage derives its seat type from which of WorkStation and Operator is
 * set. AssignConnection adds a connection to a seat only after CouldUse accepts it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class ClientSeatStatus
    {
        private List<ClientSeatUsage> seatUsage = new List<ClientSeatUsage>();
        private List<ClientSeatUsage> webSeatUsage = new List<ClientSeatUsage>();
        private List<ClientConnection> connectionsNotUsingSeats = new List<ClientConnection>();

        public ClientSeatStatus()
        {

        }

        public List<ClientSeatUsage> SeatUsage
        {
            get { return seatUsage; }
            set { seatUsage = value; }
        }

        public List<ClientSeatUsage> WebSeatUsage
        {
            get
            {
                return webSeatUsage;
            }

            set
            {
                webSeatUsage = value;
            }
        }

        public List<ClientConnection> ConnectionsNotUsingSeats
        {
            get
            {
                return connectionsNotUsingSeats;
            }

            set
            {
                connectionsNotUsingSeats = value;
            }
        }

        /// <summary>
        /// Matches on LoggedInOperator.ID, so newClient and every searched connection need a
        /// non-null LoggedInOperator. WebSeatUsage is not searched. Matches from seats come first
        /// in the result, followed by matches from connections without a seat.
        /// </summary>
        public List<ClientConnection> FindExistingOperatorConnection(ClientConnection newClient)
        {
            var result = SeatUsage.SelectMany(w => w.Connections)
                .Where(c => c.LoggedInOperator.ID == newClient.LoggedInOperator.ID).ToList();

            result.AddRange(ConnectionsNotUsingSeats.Where(c => c.LoggedInOperator.ID == newClient.LoggedInOperator.ID));
            return result;
        }
    }

    public class ClientSeatUsage
    {
        private Workstation workStation;
        private Operator oper;
        private List<ClientConnection> connections = new List<ClientConnection>();

        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum SeatTypes
        {
            [IRDescription("Reserved For Workstation")]
            ReservedForWorkstation,
            [IRDescription("Reserved For Operator")]
            ReservedForOperator,
            [IRDescription("Floating")]
            Floating
        }

        public ClientSeatUsage(Workstation ws)
        {
            WorkStation = ws; 
        }

        public ClientSeatUsage(Operator op)
        {
            Operator = op; 
        }

        public ClientSeatUsage()
        {
        }

        /// <summary>
        /// WorkStation is checked first, so a seat with both WorkStation and Operator set counts as
        /// ReservedForWorkstation. A seat with neither set is Floating.
        /// </summary>
        public SeatTypes SeatType
        {
            get
            {
                if (WorkStation != null)
                    return SeatTypes.ReservedForWorkstation;

                if (Operator != null)
                    return SeatTypes.ReservedForOperator;

                return SeatTypes.Floating;
            }
        }

        public bool InUse
        {
            get
            {
                return Connections.Any();
            }
        }

        public bool NotInUse
        {
            get { return !Connections.Any();  }
        }

        /// <summary>
        /// The checks run in order and the first one that decides wins. A configuration connection
        /// needs an empty seat that is Floating or reserved for its own operator. Any other
        /// connection is refused if the seat already holds a configuration connection, if its
        /// HostName is blank, if two connections of its application type are already present, or if
        /// its HostName differs from that of the first connection. Only after these checks does the
        /// seat type decide.
        /// </summary>
        public bool CouldUse(ClientConnection con)
        {
            if (con.SeatType == ClientConnection.ClientSeatType.NonSeatHolder) return false;

            if (con.ApplicationType == ClientApplicationType.IntegritiConfiguration)     // Config allows additional connections
            {
                if (!NotInUse) return false;

                if (SeatType == SeatTypes.Floating)          return true;

                // Operator is non-null here because SeatType returns ReservedForOperator only when
                // Operator is set.
                if (SeatType == SeatTypes.ReservedForOperator)   return con.LoggedInOperator?.ID == this.Operator.ID;

                return false;
            }

            // 
            // We have already got an existing configuration connection
            // 
            if (Connections.Any(c => c.ApplicationType == ClientApplicationType.IntegritiConfiguration))
                return false;

            // 
            // No IP/ MAC is set. So we can't tell anything about this workstation
            // 
            if (String.IsNullOrWhiteSpace(con.HostName)) return false;

            // 
            // Restrict operators from logging in multiple times
            // 
            if (Connections.Where(c => c.ApplicationType == con.ApplicationType).Count() >= 2)
                return false;

            // 
            // Must have the same IP/ MAC
            // 
            if (Connections.Any() && Connections.First().HostName != con.HostName)
                return false;

            // Example: a seat reserved for workstation "WS1" that holds one connection from "WS1"
            // accepts another "WS1" connection of a different application type. A connection from
            // "WS2" is refused before this switch, by the host check.
            switch (SeatType)
            {
                case SeatTypes.ReservedForWorkstation: return con.HostName == WorkStation.HostName;
                case SeatTypes.ReservedForOperator: return con.LoggedInOperator?.ID == this.Operator.ID;
                case SeatTypes.Floating: return true;
            }

            // With the three current SeatTypes members this cannot be reached, since the switch
            // returns a value for each of them.
            throw new System.Exception("Unsupported seat type");
        }

        /// <summary>
        /// If CouldUse refuses, this returns false and leaves Connections unchanged.
        /// </summary>
        public bool AssignConnection(ClientConnection con)
        {
            if (!CouldUse(con)) return false;

            Connections.Add(con);
            return true;
        }

        public Workstation WorkStation
        {
            get { return workStation; }
            set { workStation = value; }
        }

        public Operator Operator
        {
            get { return oper; }
            set { oper = value; }
        }

        public List<ClientConnection> Connections
        {
            get { return connections; }
            set { connections = value; }
        }
    }
}
