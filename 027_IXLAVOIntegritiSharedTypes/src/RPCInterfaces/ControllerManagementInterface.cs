/*
 * Serializable data used during controller discovery and enrolment. DiscoveredController describes
 * a found controller, and the discovered-controller event args carry one such object. Other event
 * args report discovery progress for a server and enrolment state for a server. All event args set
 * their values once in the constructor, while DiscoveredController is a mutable property bag
 * filled by whoever builds it. The enrolment enum has only four distinct states; every other name
 * in it is an alias.
 */
using System;
using System.Net;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    [Serializable]
    public class DiscoveredController
    {
        public DiscoveredController()
        {
        }

        public Guid ServerID { get; set; }
        public string MACAddress { get; set; }
        public IPAddress ControllerPublicIP { get; set; }
        public IPAddress ServerPublicIP { get; set; }
        public string SerialNumber { get; set; }
        public string Version { get; set; }
        public string HardwareRevision { get; set; }
        public bool Enrolled { get; set; }
        public bool FromPreviousScan { get; set; }
    }

    [Serializable]
    public class ControllerDiscoveredEventArgs : EventArgs
    {
        public ControllerDiscoveredEventArgs(DiscoveredController controller)
        {
            Controller = controller;
        }

        public DiscoveredController Controller { get; private set; }
    }

    [Serializable]
    public class DiscoveryProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Current and Max are stored as given, and nothing checks that Current lies between zero
        /// and Max.
        /// </summary>
        public DiscoveryProgressEventArgs(Guid serverId, int current, int max, string description)
        {
            ServerID = serverId;
            Current = current;
            Max = max;
            Description = description;
        }

        public Guid ServerID { get; private set; }

        public int Current { get; private set; }
        public int Max { get; private set; }
        public string Description { get; private set; }
    }

    [Serializable]
    public class EnrolmentProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Only four values exist, 0 to 3, and every later name reuses one of them. For example,
        /// Completed, Success and Enrolled all compare equal, so a switch cannot list two aliases
        /// of the same value as separate cases. ToString on an aliased value may return any of its
        /// names, so compare values rather than strings.
        /// </summary>
        public enum EnrollState
        {
            NotEnrolled,
            Enrolling,
            EnrollFailed,
            Enrolled,
            InProgress = Enrolling,
            Completed = Enrolled,
            Failed = EnrollFailed,

            // The connect form's names.
            Success = Enrolled,
            Initialising = Enrolling,
            Fail = EnrollFailed,

            // The enrol form's name.
            EnrollmentFailed = EnrollFailed
        }
        public EnrolmentProgressEventArgs(Guid serverID, EnrollState state, string description)
        {
            ServerID = serverID;
            State = state;
            Description = description;
        }

        public Guid ServerID { get; private set; }

        public EnrollState State { get; private set; }

        public string Description { get; private set; }
    }
}
