namespace App.Schematics
{
    using System;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

    /// <summary>
    /// Lists the recorded changes to the system's items, newest first (until the operator sorts otherwise), following new ones.
    /// </summary>
    public class RecentSystemChangesControl : ActionListControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            RefreshType = EntityRefreshTypes.Entity;
            SetDataSource(new App.Grid.ListQuery(typeof(SystemChangeDetails)));
        }

        protected override void OnDataLoaded()
        {
            if (gridView.SortInfo.Count == 0 && gridView.Columns["ChangeTime"] != null)
                SortByDescending("ChangeTime");
        }
    }
}
