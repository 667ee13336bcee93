/*
 * Finds controllers on the network by broadcasting scan requests through the shared messaging
 * services, and enrols a chosen controller by saving it to the database and then broadcasting a
 * connect request. Replies arrive at OnMessageReceived, which sends found, scan-progress and
 * enrolment-progress messages to handlers that raise the public events. The ids of the latest
 * scan, connect and details requests are kept in fields, so each handler ignores replies to
 * requests that have been replaced. An enrolment is seen as complete from a data-changed notice
 * for the controller's state, not from a reply message. Dispose must be called to detach from the
 * messaging services.
 */
using IXLAVO.ORM;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using System.Net.Http;

using IR.TwoFactorAuth;
using IXLAVO.Integriti.Common;

namespace App.Reporting
{
    public sealed class ControllerDiscoveryService : IControllerDiscoveryContext
    {
        /// <summary>
        /// Each public event passes add and remove to a private event. Handlers copy the event to a
        /// local before the null check, so a handler removed on another thread between the check
        /// and the call cannot cause a null reference.
        /// </summary>
        private event EventHandler<DiscoveryProgressEventArgs> DiscoveryProgressInternal;
        public event EventHandler<DiscoveryProgressEventArgs> DiscoveryProgress
        {
            add { DiscoveryProgressInternal += value; }
            remove { DiscoveryProgressInternal -= value; }
        }

        private event EventHandler<ControllerDiscoveredEventArgs> ControllerDiscoveredInternal;
        public event EventHandler<ControllerDiscoveredEventArgs> ControllerDiscovered
        {
            add { ControllerDiscoveredInternal += value; }
            remove { ControllerDiscoveredInternal -= value; }
        }

        private event EventHandler<EnrolmentProgressEventArgs> EnrolmentProgressInternal;
        public event EventHandler<EnrolmentProgressEventArgs> EnrolmentProgress
        {
            add { EnrolmentProgressInternal += value; }
            remove { EnrolmentProgressInternal -= value; }
        }

        private IMessagingServices m_MessagingServices;
        /// <summary>
        /// Set by SendConnectionRequest and cleared once the controller reports a state other than
        /// Offline. While it is set, data-changed notices for its ControllerID are watched.
        /// </summary>
        private MsgConnectRequest m_connectPacket;
        /// <summary>
        /// Replaced on every GetControllerDetails call. HandleMsgControllerFound reads it to pass a
        /// found controller back to the waiting caller.
        /// </summary>
        private SynchronousRequestHelper<DiscoveredController> m_SynchronousGetControllerDetailsHelper;
        /// <summary>
        /// Id of the most recently sent scan; scan progress for any other request is dropped.
        /// GetControllerDetails also overwrites it, so once a lookup runs, progress for an earlier
        /// scan is no longer reported.
        /// </summary>
        private Guid m_scanMessageId = Guid.Empty;
        /// <summary>
        /// Id whose enrolment progress is passed on. A connect request or an abort request replaces
        /// it, so after an abort only messages for the abort request get through.
        /// </summary>
        private Guid m_connectMessageId = Guid.Empty;
        /// <summary>
        /// Tells replies to the details lookup apart from replies to other scans, which also
        /// produce found messages.
        /// </summary>
        private Guid m_controllerDetailsRequestId = Guid.Empty;

        public ControllerDiscoveryService()
        {
            // The cast requires the server's database manager to be a BaseDBManager.
            m_MessagingServices = ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices;
            // This subscription keeps the instance reachable from the shared messaging services
            // until Dispose removes it.
            m_MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }

        /// <summary>
        /// Returns once the request is broadcast. Results come back later as ControllerDiscovered
        /// and DiscoveryProgress events.
        /// </summary>
        public void ScanAutomatic(bool bDiscoverAlternateSubnets)
        {
            MsgRequestScan msgScanReq = new MsgRequestScan { DiscoveryType = MsgRequestScan.DiscoveryTypes.ScanAvailableNetworks, DiscoverAlternateNetworks = bDiscoverAlternateSubnets };

            DispatchScanMessage(msgScanReq);
        }

        /// <summary>
        /// With nHosts of 1 this is the single-address request that GetControllerDetails builds.
        /// </summary>
        public void ScanRange(IPAddress start, int nHosts)
        {
            MsgRequestScan msgScanReq = new MsgRequestScan { DiscoveryType = MsgRequestScan.DiscoveryTypes.ScanRange, IPAddress = start.ToString(), NumHosts = nHosts };
            DispatchScanMessage(msgScanReq);
        }

        public void ScanSubnet(IPAddress address, IPAddress subnetMask)
        {
            MsgRequestScan msgScanReq = new MsgRequestScan { DiscoveryType = MsgRequestScan.DiscoveryTypes.ScanSubnet, IPAddress = address.ToString(), SubnetMask = subnetMask.ToString() };
            DispatchScanMessage(msgScanReq);
        }

        /// <summary>
        /// Blocks the caller while the helper runs the dispatch and waits, with 10000 as its limit,
        /// for HandleMsgControllerFound to hand it a result. SendConnectionRequest treats a null
        /// return as failure to find the controller.
        /// </summary>
        public DiscoveredController GetControllerDetails(IPAddress ipAddress)
        {
            // A fresh helper is created on every call. Only a found reply to this call's own scan
            // (its request id, not the address the controller reports, which may differ) is
            // passed to the most recent helper.
            MsgRequestScan msgScanReq = new MsgRequestScan { DiscoveryType = MsgRequestScan.DiscoveryTypes.ScanRange, IPAddress = ipAddress.ToString(), NumHosts = 1 };
            // The id and the helper are both set before the dispatch inside WaitForResult runs, so
            // a reply that arrives at once already finds them.
            m_controllerDetailsRequestId = msgScanReq.ID;
            m_SynchronousGetControllerDetailsHelper = new SynchronousRequestHelper<DiscoveredController>();
            return m_SynchronousGetControllerDetailsHelper.WaitForResult(() => DispatchScanMessage(msgScanReq), 10000);
        }

        private void DispatchScanMessage(IXLAVO.ORM.Message scanMsg)
        {
            // Recorded before broadcasting, so progress replies that arrive during the broadcast
            // pass the check in HandleMsgScanProgress.
            m_scanMessageId = scanMsg.ID;
            m_MessagingServices.BroadcastMessage(scanMsg);
        }

        public void SendConnectionRequest(MsgConnectRequest connectParams)
        {
            // Recorded first, so the local progress messages below, which carry this request's id,
            // pass the filter in HandleMsgEnrolmentProgress.
            m_connectPacket = connectParams;
            m_connectMessageId = connectParams.ID;

            // A blank serial is resolved only on the IP path, by scanning the given address. Other
            // paths carry on with the blank serial.
            if (string.IsNullOrWhiteSpace(connectParams.ControllerSerialNumber))
            {
                if (connectParams.Path == Controller.ConnectionTypes.IPController)
                {
                    // Wait for the network scan to finish before enrolling.

                    var enrollProgress = new MsgEnrolmentProgress();
                    enrollProgress.RequestID = connectParams.ID;
                    enrollProgress.State = AsyncOperationState.Waiting;
                    enrollProgress.Response = TS.Translate("Scanning network for controller, please wait...");
                    HandleMsgEnrolmentProgress(enrollProgress);
                    // Blocks here until the lookup returns. IPAddress.Parse throws if
                    // ControllerIPAddress is not a valid address string.
                    var foundController = GetControllerDetails(IPAddress.Parse(connectParams.ControllerIPAddress));

                    if (foundController == null)
                    {
                        var enrollError = new MsgEnrolmentProgress();
                        enrollError.RequestID = connectParams.ID;
                        // Aborted is reported to listeners as Failed. Returning here skips saving
                        // the controller and broadcasting the request.
                        enrollError.State = AsyncOperationState.Aborted;
                        enrollError.Response = TS.Translate("Error connecting to controller, please try again later.");
                        HandleMsgEnrolmentProgress(enrollError);
                        return;
                    }

                    connectParams.ControllerSerialNumber = foundController.SerialNumber;
                }
            }

            // Must run before the broadcast, because it sets connectParams.ControllerID, which
            // OnMessageReceived later matches against data-changed identities.
            AddControllerIfRequired(connectParams);
            m_MessagingServices.BroadcastMessage(connectParams);
            // Reported as InProgress. The Completed event comes later, from OnMessageReceived.
            var msg = new MsgEnrolmentProgress();
            msg.RequestID = connectParams.ID;
            msg.State = AsyncOperationState.Waiting;
            msg.Response = TS.Translate("Still Connecting..");
            HandleMsgEnrolmentProgress(msg);
        }

        public void SendAbortConnectionRequest(MsgAbortConnectRequest abortConnectMsg)
        {
            // Replacing the id filters out further progress for the original connect request.
            // m_connectPacket stays set, so a state change can still report completion.
            m_connectMessageId = abortConnectMsg.ID;
            m_MessagingServices.BroadcastMessage(abortConnectMsg);
            var msg = new MsgEnrolmentProgress();
            msg.RequestID = abortConnectMsg.ID;
            msg.State = AsyncOperationState.Waiting;
            msg.Response = TS.Translate("Aborting this connection, please wait a moment...");
            HandleMsgEnrolmentProgress(msg);
        }

        /// <summary>
        /// Finds the controller by serial number. When none exists, a new one is created only for
        /// the IP and inbuilt-modem paths; for any other path nothing is saved and ControllerID
        /// keeps its previous value.
        /// </summary>
        static void AddControllerIfRequired(MsgConnectRequest connectPacket)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                Controller controller = session.CreateQuery<Controller>().Where(Filter.Equal(nameof(Controller.SerialNumber), connectPacket.ControllerSerialNumber)).FirstResult();

                if (controller == null)
                {

                    if (connectPacket.Path == Controller.ConnectionTypes.IPController || connectPacket.Path == Controller.ConnectionTypes.InbuiltModem)
                    {
                        controller = new Controller(Singletons.ControllerIdAllocator.AllocateControllerId(session, Guid.Empty, ControllerType.Integriti))
                        {
                            SerialNumber = connectPacket.ControllerSerialNumber,
                            ConnectionMode = Controller.ConnectionModes.Uknown
                        };
                        controller.Site = NavigationGroup.DummySite<SiteKeyword>(connectPacket.SiteID);
                    }
                }

                if (controller != null)
                {
                    controller.ConflictResolutionMode = connectPacket.DataSyncMode;
                    controller.Name = connectPacket.ControllerName;
                    controller.ModemPhoneNumber = connectPacket.TelephoneNumber;
                    controller.ModemConfigurationString = connectPacket.ConfigurationString;
                    controller.ModemPort = connectPacket.COMPort;
                    controller.PersistCredentialsChecked = connectPacket.PersistLoginCredentials;

                    // Credentials are written only when they are to be persisted; otherwise any
                    // stored values are left unchanged.
                    if (connectPacket.PersistLoginCredentials)
                    {
                        controller.SkyTunnelPairingCode = connectPacket.SkyPassword;
                        controller.Username = connectPacket.UserName;
                        controller.PIN = connectPacket.PIN;
                    }

                    // For example, a blank name with serial 1234 becomes the translation of
                    // "Controller - 1234".
                    if (string.IsNullOrWhiteSpace(controller.Name))
                    {
                        controller.Name = TS.TranslateFS("Controller - {0}", controller.SerialNumber);
                    }

                    // New controllers start as Uknown, so they get LAN on the IP path and Modem on
                    // any other path. An existing controller with a known mode keeps it.
                    if (controller.ConnectionMode == Controller.ConnectionModes.Uknown)
                    {
                        controller.ConnectionMode = connectPacket.Path == Controller.ConnectionTypes.IPController ? Controller.ConnectionModes.LAN : Controller.ConnectionModes.Modem;
                    }

                    session.Save(controller);
                    // Written back, so the broadcast connect request and the state watch in
                    // OnMessageReceived both use the saved id.
                    connectPacket.ControllerID = controller.ID;
                }
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var dmsg = e.Message as DataChangedMessage;

            // Data-changed notices are checked only while a connect request is pending. Any other
            // message, or a notice for another entity type, falls through to the discovery-reply
            // cast.
            if (dmsg != null && m_connectPacket != null)
            {
                if (typeof(IXLAVO.Integriti.DbObjects.Controllers.ControllerState).IsAssignableFrom(dmsg.EntityType))
                {
                    // A notice may list several changed entities; it is acted on only if one of
                    // them is the pending controller.
                    if (!dmsg.Identities.Any(x => x.Equals(m_connectPacket.ControllerID)))
                    {
                        return;
                    }

                    using (var session = ServerApplication.Current.GetDatabaseSession())
                    {
                        var controllerState = session.GetObject<IXLAVO.Integriti.DbObjects.Controllers.ControllerState>(m_connectPacket.ControllerID);

                        // Any status other than Offline counts as connected.
                        if (controllerState.ConnectionStatus != ControllerStateBase.ConnectStatus.Offline)
                        {
                            // We're done here.
                            HandleMsgEnrolmentProgress(controllerState);
                            // Cleared only after the event, because that overload reads
                            // m_connectPacket.ServerID; clearing it first would cause a null
                            // reference there.
                            m_connectPacket = null;
                            m_connectMessageId = Guid.Empty;
                        }
                    }

                    return;
                }
            }

            // Messages that are not discovery replies are ignored.
            var msg = e.Message as MsgControllerDiscoveryReplyBase;

            if (msg == null)
            {
                return;
            }

            // Reply types not listed here are ignored.
            switch (msg.Type)
            {
                case MsgControllerDiscoveryReplyBase.ResponseType.ControllerFound:
                    HandleMsgControllerFound((MsgControllerFound)msg);
                    break;
                case MsgControllerDiscoveryReplyBase.ResponseType.DiscoveryProgress:
                    HandleMsgScanProgress((MsgControllerDiscoveryProgress)msg);
                    break;
                case MsgControllerDiscoveryReplyBase.ResponseType.EnrolmentProgressUpdate:
                    HandleMsgEnrolmentProgress((MsgEnrolmentProgress)msg);
                    break;
            }
        }

        /// <summary>
        /// Enrolled is true only when the controller is stored and its stored state has a
        /// LastConnectTimeUtc other than DateTime.MinValue. A controller that is not stored is
        /// reported with Enrolled false, and nothing in the database changes.
        /// </summary>
        private void HandleMsgControllerFound(MsgControllerFound foundMsg)
        {
            bool bEnrolled = false;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                Controller controller = session.CreateQuery<Controller>().Where(Filter.Equal(nameof(Controller.SerialNumber), foundMsg.SerialNumber)).FirstResult();

                if (controller != null)
                {
                    var controllerState = session.GetObject<IXLAVO.Integriti.DbObjects.Controllers.ControllerState>(controller.ID);
                    if (controllerState != null)
                    {
                        if (controllerState.LastConnectTimeUtc != DateTime.MinValue)
                        {
                            bEnrolled = true;
                        }
                    }

                    // A stored controller without a state gets one here. It is saved only through
                    // the Offline branch below.
                    if (controllerState == null)
                    {
                        controllerState = new IXLAVO.Integriti.DbObjects.Controllers.ControllerState(controller);
                    }

                    // The reported address is stored only while the controller is offline, so a
                    // scan reply does not replace a connected controller's current address.
                    if (controllerState.ConnectionStatus == ControllerStateBase.ConnectStatus.Offline)
                    {
                        controllerState.CurrentAddress = foundMsg.ControllerIPAddress;
                        session.Save(controllerState);
                    }
                }
            }

            var discoveredController = new DiscoveredController();
            discoveredController.ServerID = foundMsg.ServerID;
            discoveredController.SerialNumber = foundMsg.SerialNumber;
            // IPAddress.Parse throws if either reported address is not a valid address string.
            discoveredController.ControllerPublicIP = IPAddress.Parse(foundMsg.ControllerIPAddress);
            discoveredController.ServerPublicIP = IPAddress.Parse(foundMsg.ServerIPAddress);
            discoveredController.MACAddress = foundMsg.MACAddress;
            discoveredController.Version = foundMsg.Version;
            discoveredController.HardwareRevision = foundMsg.HardwareRevision;
            discoveredController.Enrolled = bEnrolled;

            // Only a reply to the scan of the pending lookup is passed to its helper.
            var detailsHelper = m_SynchronousGetControllerDetailsHelper;
            if (detailsHelper != null && foundMsg.RequestID == m_controllerDetailsRequestId)
            {
                detailsHelper.OnAsynchronousResult(discoveredController);
            }

            // Raised for every found reply whatever its request id, including replies to a details
            // lookup.
            var ev = ControllerDiscoveredInternal;

            if (ev != null)
            {
                ev(this, new ControllerDiscoveredEventArgs(discoveredController));
            }
        }

        private void HandleMsgScanProgress(MsgControllerDiscoveryProgress scanProgress)
        {
            // Only progress for the latest scan that was sent passes. Completed, Total and
            // Description are passed on unchanged.
            if (scanProgress.RequestID != m_scanMessageId)
            {
                return;
            }

            var ev = DiscoveryProgressInternal;

            if (ev != null)
            {
                ev(this, new DiscoveryProgressEventArgs(scanProgress.ServerID, scanProgress.Completed, scanProgress.Total, scanProgress.Description));
            }
        }

        private void HandleMsgEnrolmentProgress(MsgEnrolmentProgress enrolmentProgress)
        {
            // Past this filter, the state maps as follows: Waiting gives InProgress, Success gives
            // Completed, and Aborted or any other state gives Failed.
            if (enrolmentProgress.RequestID != m_connectMessageId)
            {
                return;
            }

            var ev = EnrolmentProgressInternal;

            if (ev != null)
            {
                ev(this, new EnrolmentProgressEventArgs(enrolmentProgress.ServerID, enrolmentProgress.State == AsyncOperationState.Waiting ? EnrolmentProgressEventArgs.EnrollState.InProgress :  enrolmentProgress.State == AsyncOperationState.Success ? EnrolmentProgressEventArgs.EnrollState.Completed : EnrolmentProgressEventArgs.EnrollState.Failed, enrolmentProgress.Response));
            }
        }

        /// <summary>
        /// Unlike the message overload, this one applies no request-id filter.
        /// </summary>
        private void HandleMsgEnrolmentProgress(Guid serverId,EnrolmentProgressEventArgs.EnrollState enrollState, string message)
        {         
            var ev = EnrolmentProgressInternal;

            if (ev != null)
            {
                ev(this, new EnrolmentProgressEventArgs(serverId, enrollState, message));
            }
        }

        /// <summary>
        /// Always reports Completed. It reads m_connectPacket, so it must be called while the
        /// pending request is still set. It applies no request-id filter, so it also fires after an
        /// abort has replaced m_connectMessageId.
        /// </summary>
        private void HandleMsgEnrolmentProgress(IXLAVO.Integriti.DbObjects.Controllers.ControllerState controllerState)
        {
            var ev = EnrolmentProgressInternal;

            if (ev != null)
            {
                ev(this, new EnrolmentProgressEventArgs(m_connectPacket.ServerID, EnrolmentProgressEventArgs.EnrollState.Completed, TS.TranslateFS("Connected to {0}", controllerState.Controller.Name)));
            }
        }

        public void Dispose()
        {
            // Without this call, the instance keeps receiving messages and stays reachable through
            // its subscription.
            m_MessagingServices.MessageReceived -= OnMessageReceived;
        }
    }
}
