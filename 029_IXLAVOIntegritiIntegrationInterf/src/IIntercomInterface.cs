using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Host interface for communications with the intercom queue
    /// </summary>
    public interface IIntercomInterface
    {
        /// <summary>
        /// Notifies a plugin of a queue update
        /// </summary>
        /// <param name="deviceId">The guid of the device</param>
        /// <param name="queueData">The <a href="D-5433-00-00-00-00-00-00-0.html">IntercomQueueElement</a>s</param>
        void NotifyQueueUpdate(Guid deviceId, IEnumerable<IntercomQueueElement> queueData);
    }
}
