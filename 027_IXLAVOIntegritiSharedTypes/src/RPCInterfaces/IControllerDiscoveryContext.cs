/*
 * Remote context for finding controllers on the network and connecting to them. The scan and
 * connection calls are marked Asynchronous and return nothing, so any results must come through
 * the discovery, discovered and enrolment events; GetControllerDetails is the one call that
 * returns data, for a single address.
 */
using System;
using System.Net;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IControllerDiscoveryContext : IRPCInterface
    {
        event EventHandler<DiscoveryProgressEventArgs> DiscoveryProgress;
        event EventHandler<ControllerDiscoveredEventArgs> ControllerDiscovered;
        event EventHandler<EnrolmentProgressEventArgs> EnrolmentProgress;

        [Asynchronous]
        void ScanAutomatic(bool bDiscoverAlternateSubnets);

        [Asynchronous]
        void ScanRange(IPAddress start, int nHosts);

        [Asynchronous]
        void ScanSubnet(IPAddress address, IPAddress subnetMask);

        DiscoveredController GetControllerDetails(IPAddress ipAddress);

        [Asynchronous]
        void SendConnectionRequest(MsgConnectRequest connectParams);

        [Asynchronous]
        void SendAbortConnectionRequest(MsgAbortConnectRequest abortConnectMsg);
    }
}
