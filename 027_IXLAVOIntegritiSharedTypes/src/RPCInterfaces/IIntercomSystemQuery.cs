/*
 * Remote query for one intercom system, chosen by Guid in InitialiseIntercomSystem; QueueChanged
 * pairs with GetQueueChanges for queue data, and DeviceStateChanged reports device state.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IIntercomSystemQuery : IRPCInterface
    {
        event System.EventHandler QueueChanged;
        List<IntercomQueueData> GetQueueChanges();

        event System.EventHandler DeviceStateChanged;

        void InitialiseIntercomSystem(System.Guid id);
    }
}
