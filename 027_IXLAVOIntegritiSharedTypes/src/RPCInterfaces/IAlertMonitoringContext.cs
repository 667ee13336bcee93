/*
 * Remote context for watching alerts: configured through SetConfiguration, it raises
 * EventsChanged, and GetEventChanges returns the changed alert details as a list.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IAlertMonitoringContext : IRPCInterface
    {
        event EventHandler EventsChanged;

        List<AlertDetail> GetEventChanges();

        void SetConfiguration(AlertMonitoringContextConfiguration config);
    }
}
