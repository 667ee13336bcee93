/*
 * Defines the replies sent back while discovery and enrolment run. The abstract base carries the
 * ServerID and forces each reply to report a fixed ResponseType, so a receiver can switch on Type
 * instead of testing concrete classes. The replies are scan progress, a found controller, and
 * enrolment progress text with its state.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    public abstract class MsgControllerDiscoveryReplyBase : Message
    {
        private Guid _serverId;
        public Guid ServerID { get { return _serverId; } set { _serverId = value; } }

        /// <summary>
        /// EnrolmentProgressUpdate is an alias with the same value as EnrollmentProgress (3), so a
        /// switch cannot use both as separate cases.
        /// </summary>
        public enum ResponseType
        {
            None,
            DiscoveryProgress,
            ControllerFound,
            EnrollmentProgress,
            EnrolmentProgressUpdate = EnrollmentProgress
        }

        /// <summary>
        /// Each subclass returns a constant here, so the value never depends on instance data.
        /// </summary>
        public abstract ResponseType Type { get; }
    };

    [Serializable]
    public class MsgControllerDiscoveryProgress : MsgControllerDiscoveryReplyBase
    {
        public override ResponseType Type => ResponseType.DiscoveryProgress;

        /// <summary>
        /// Completed and Total are separate integers, so a receiver computing a fraction must guard
        /// against Total being 0.
        /// </summary>
        public AsyncOperationState Status { get; set; }
        public int Completed { get; set; }
        public int Total { get; set; }
        public string Description { get; set; }
    }

    [Serializable]
    public class MsgControllerFound : MsgControllerDiscoveryReplyBase
    {
        public override ResponseType Type => ResponseType.ControllerFound;

        public string MACAddress { get; set; }
        public string ControllerIPAddress { get; set; }
        public string ServerIPAddress { get; set; }
        public string SerialNumber { get; set; }
        public string Version { get; set; }
        public string HardwareRevision { get; set; }
    }

    [Serializable]
    public class MsgEnrolmentProgress : MsgControllerDiscoveryReplyBase
    {
        /// <summary>
        /// Marks the reply as Running, so a caller that only has a description sends an in-progress
        /// update. The parameterless overload leaves State at its enum default and Response null.
        /// </summary>
        public MsgEnrolmentProgress(string progressDescription)
        {
            State = AsyncOperationState.Running;
            Response = progressDescription;
        }

        public MsgEnrolmentProgress() { }

        public override ResponseType Type => ResponseType.EnrollmentProgress;

        public string Response { get; set; }
        public AsyncOperationState State { get; set; }
    };
}
