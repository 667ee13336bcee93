using System;
using System.Collections.Generic;
using System.Collections;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;
using IXLAVO.ORM;


namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    /// <summary>
    /// Bit flags; All is the union of Warnings and Alerts.
    /// </summary>
    [Flags]
    public enum AdditionalMonitorTypes
    {
        None = 0,
        Warnings = 0x01,
        Alerts = 0x02,
        All = Warnings | Alerts,
        AlertRaised = Alerts
    }

    /// <summary>
    /// Defines the types of entity refreshes that will be monitored and delivered
    /// by the data query.
    /// </summary>
    [Flags]
    public enum EntityRefreshTypes
    {
        None = 0,
        Entity = 0x01,
        State  = 0x02,
        Warnings = 0x04,
        Alerts = 0x08,
        /// <summary>
        /// All is 0x0F, every bit including Alerts; Default is 0x07 and leaves Alerts out.
        /// </summary>
        All = 0x0F,
        Default = Entity | State | Warnings,

        // Names the server's live query reports a change under.
        EntityChanged = Entity,
        ObjectStateChanged = State,
        AlertsChanged = Alerts,
        DependentChanged = Entity,

        // Names the client's lists use.
        none = None,
        Refresh_Both = Entity | State,

        // The door schedule list's setting (047)
        Fast = 0x10
    }

    /// <summary>
    /// Defines and interface for delivering a view of dynamic data on the server that is
    /// accessed by a client.
    /// </summary>
    public interface IDataQuery : IRPCInterface
    {
        event EventHandler DataChanged;
        event EventHandler StateChanged;

        /// <summary>
        /// RefreshPaused is a separate setting from RefreshEnabled, so pausing does not need to
        /// change the enabled state.
        /// </summary>
        bool RefreshEnabled { get; set; }
        bool RefreshPaused { get; set; }
        EntityRefreshTypes RefreshTypes { get; set; }

        /// <summary>
        /// Returns an int so the caller can size or track the view, in the same way as Refresh.
        /// </summary>
        int SetQueryParameters(Type entityType, QParams queryCriteria);

        int Refresh();

        int IndexOf(object id);

        IList GetRange(int index, int count);

        /// <summary>
        /// Returns the state changes, which StateChanged announces separately from DataChanged.
        /// </summary>
        IList GetStateChanges();
    }
}
