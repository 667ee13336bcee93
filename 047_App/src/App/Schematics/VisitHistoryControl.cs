using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    /// <summary>
    /// Lists the finished visits of one visitor management configuration: visits checked out
    /// since midnight DurationValue days ago (0 lists today's).
    /// </summary>
    public class VisitHistoryControl : XtraUserControl
    {
        private VisitorManagementConfiguration _parent;
        private int _durationValue;
        private readonly EntityListView ctlEntityListVisitHistory;

        public VisitHistoryControl()
        {
            ctlEntityListVisitHistory = new EntityListView();
            ctlEntityListVisitHistory.Dock = DockStyle.Fill;
            ctlEntityListVisitHistory.Name = "ctlEntityListVisitHistory";
            Controls.Add(ctlEntityListVisitHistory);
        }

        /// <summary>
        /// Sets the configuration whose visits are listed. Call it before the list loads.
        /// </summary>
        public void SetConfiguration(VisitorManagementConfiguration vmConfiguration)
        {
            _parent = vmConfiguration;
        }

        /// <summary>How many days back, before today, finished visits are listed.</summary>
        public int DurationValue
        {
            get { return _durationValue; }
            set
            {
                _durationValue = value;
                if (Created && !DesignMode)
                    LoadVisits();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                LoadVisits();
        }

        private void LoadVisits()
        {
            FilterExpression filter = Filter.And(
                Filter.IsNotNull("CheckOutTime"),
                Filter.GreaterOrEqual("CheckOutTime", new DateTimeOffset(DateTime.Today.AddDays(-_durationValue))),
                Filter.Equal("AssociatedVisitConfiguration", _parent));
            ctlEntityListVisitHistory.ApplyItemPermissions(new App.Grid.ListQuery(typeof(VisitorManagerVisit), filter));
        }
    }
}
