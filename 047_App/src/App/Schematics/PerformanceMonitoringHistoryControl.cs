namespace App.Schematics
{
    using System;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

    /// <summary>
    /// Lists the performance monitoring snapshots the servers have recorded.
    /// </summary>
    public class PerformanceMonitoringHistoryControl : ActionListControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                SetListEnabled(true);
        }

        /// <summary>Lists the snapshots anew.</summary>
        public void ReloadData()
        {
            SetDataSource(new App.Grid.ListQuery(typeof(ServerPerformanceMonitoringSnapshot)));
        }

        /// <summary>An enabled list lists the snapshots anew and follows new ones; a disabled list stops following them.</summary>
        public void SetListEnabled(bool enabled)
        {
            RefreshType = enabled ? EntityRefreshTypes.Entity : EntityRefreshTypes.None;
            if (enabled)
                ReloadData();
        }
    }
}
