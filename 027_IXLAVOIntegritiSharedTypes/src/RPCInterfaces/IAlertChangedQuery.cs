/*
 * Server query for alert changes: the groups to watch are set through InitializeGroups, summary
 * data is read with GetSummaryData, and AlertChanged carries alert states.
 */
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IAlertChangedQuery : IRPCInterface
    {
        void InitializeGroups(List<long> groupIds);
        AlertSummaryData GetSummaryData();
        event EventHandler<EventArgs<Alert.AlertStates>> AlertChanged;
    }
}
