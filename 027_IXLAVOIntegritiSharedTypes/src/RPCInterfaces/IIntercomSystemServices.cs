/*
 * Remote intercom call control for integrated devices: starting, answering, ending, holding and
 * forwarding calls, opening or locking the associated door, push-to-talk, monitoring and volume.
 * CreateIntercomSystemQuery hands out the query object that reports queue and device state.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IIntercomSystemServices : IRPCInterface
    {
        IIntercomSystemQuery CreateIntercomSystemQuery();

        void InitialiseIntercomCall(IntegratedDevice device, string sourceWorkstationHostName);

        /// <summary>
        /// callId defaults to null for answer and end; hold and forward take it with no default.
        /// </summary>
        void AnswerIntercomCall(IntegratedDevice device, object callId = null);

        void EndIntercomCall(IntegratedDevice device, object callId = null);

        void LockAssociatedIntercomDoor(IntegratedDevice device);

        void UnlockAssociatedIntercomDoor(IntegratedDevice device);

        void SimulatePTTButtonPress(IntegratedDevice device, bool state);

        void HoldCall(IntegratedDevice device, object callId);

        void ForwardCall(IntegratedDevice device, string forwardTo, object callId);
        void MonitorIntercomPoint(IntegratedDevice device);

        void SetIntercomPointVolume(IntegratedDevice device, int percent);
    }
}
