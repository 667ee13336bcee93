/*
 * Exposes intercom operations over RPC by turning each request into a command message and
 * broadcasting it through the current server's messaging services. Creating a query first passes a
 * licence feature check, then returns a new queue monitor. Every other method follows one pattern:
 * return early on a null device, then fill a message with the device ID, the associated server's
 * ID and a command type or payload, then broadcast it. No state is held between calls, so methods
 * may be called in any order.
 */
using System;

using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.RPC;
using Singletons;

namespace App.Reporting
{

    /// <summary>
    /// Implements both the intercom service contract and the RPC marker interface, so remote
    /// clients can reach these calls; it holds no fields.
    /// </summary>
    internal sealed class IntercomSystemService : IIntercomSystemServices, IRPCInterface
    {
        #region IIntercomSystemServices Methods
        /// <summary>
        /// Nothing needs setting up, because every dependency is read from the current server
        /// application at call time.
        /// </summary>
        public IntercomSystemService()
        {
        }
        public IIntercomSystemQuery CreateIntercomSystemQuery()
        {
            // The feature check runs before the monitor is built, so a monitor is created only
            // after the check returns.
            LicenseManager2.Instance.RequireFeature(FeatureType.PlatformToIntercomIntegration);
            return new IntercomQueueMonitor();
        }

        public void InitialiseIntercomCall(IntegratedDevice device, string sourceWorkstationHostName)
        {
            // A null device sends nothing and raises no error, so callers get no signal that the
            // call was dropped.
            if (device == null) return;
            IntercomCallCommandMsg commandMsg = new IntercomCallCommandMsg();
            commandMsg.DeviceId = device.ID;
            // The null-conditional falls back to Guid.Empty when the device has no associated
            // server, so the message is still broadcast rather than failing.
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.InitialiseIncomingIntercomCall;
            commandMsg.WorkstationHostName = sourceWorkstationHostName;
            // The DB manager is fetched from the current application on each call instead of being
            // cached, which keeps this service stateless.
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void AnswerIntercomCall(IntegratedDevice device, object callId = null)
        {
            if (device == null) return;
            IntercomCallCommandMsg commandMsg = new IntercomCallCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.AnswerIntercomCall;
            // The call ID defaults to null and is copied through unchanged; null is not rejected
            // here.
            commandMsg.CallId = callId;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void EndIntercomCall(IntegratedDevice device, object callId = null)
        {
            if (device == null) return;
            IntercomCallCommandMsg commandMsg = new IntercomCallCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.EndIntercomCall;
            // Ending a call uses the same call message type as answering it; only CommandType and
            // CallId tell them apart.
            commandMsg.CallId = callId;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void LockAssociatedIntercomDoor(IntegratedDevice device)
        {
            if (device == null) return;
            // Door commands use a separate message type and carry no call ID, since they act on
            // the device rather than on a call.
            IntercomDoorCommandMsg commandMsg = new IntercomDoorCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.LockIntercomDoor;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void UnlockAssociatedIntercomDoor(IntegratedDevice device)
        {
            if (device == null) return;
            IntercomDoorCommandMsg commandMsg = new IntercomDoorCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.UnlockIntercomDoor;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void SetIntercomPointVolume(IntegratedDevice device, int percent)
        {
            if (device == null) return;
            IntercomVolumeCommandMsg commandMsg = new IntercomVolumeCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            // The percentage goes through as given, with no clamping, so values such as -5 or 150
            // reach the message unchanged.
            commandMsg.VolumePercentage = percent;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void SimulatePTTButtonPress(IntegratedDevice device, bool state)
        {
            if (device == null) return;
            IntercomSimulateButtonCommandMsg commandMsg = new IntercomSimulateButtonCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.SimulatePTTButton;
            // One command type serves both press and release; ButtonState alone tells receivers
            // which one it is, e.g. true then false for a press followed by a release.
            commandMsg.ButtonState = state;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void HoldCall(IntegratedDevice device, object callId)
        {
            if (device == null) return;
            // Hold, forward and monitor use the advanced call message, which adds fields such as
            // ForwardTo to the basic call message.
            AdvancedIntercomCallCommandMsg commandMsg = new AdvancedIntercomCallCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.HoldCall;
            commandMsg.CallId = callId;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void ForwardCall(IntegratedDevice device, string forwardTo, object callId)
        {
            if (device == null) return;
            AdvancedIntercomCallCommandMsg commandMsg = new AdvancedIntercomCallCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.ForwardCall;
            commandMsg.CallId = callId;
            // The forward target is copied without validation, so a null or empty string is
            // broadcast as is.
            commandMsg.ForwardTo = forwardTo;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }

        public void MonitorIntercomPoint(IntegratedDevice device)
        {
            if (device == null) return;
            AdvancedIntercomCallCommandMsg commandMsg = new AdvancedIntercomCallCommandMsg();
            commandMsg.DeviceId = device.ID;
            commandMsg.TargetServer = device.AssociatedServer?.ID ?? Guid.Empty;
            // Monitoring sets no CallId, so that field keeps the message's default value.
            commandMsg.CommandType = IntercomCommandMsg.IntercomCommandType.StartMonitorPoint;
            BaseDBManager dbManager = ServerApplication.Current.DbManager;
            dbManager.MessagingServices.BroadcastMessage(commandMsg);
        }
        #endregion
    }
}
