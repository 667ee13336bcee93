/*
 * A form that hosts a review list panel filling its client area and narrows that list to activity
 * rows involving the given database objects. Each static entry point creates the form, sets a
 * translated title and builds a filter from the objects' identities into the panel's
 * ExtraCriteria. It then shows the form, owned by the main form. When the form loads, the panel is
 * limited to the most recent day of records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Modules;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;


namespace App.Schematics
{
    public class ActivityReportForm : DevExpress.XtraEditors.XtraForm
    {
        #region Constructors

        public ActivityReportForm()
        {
            InitializeComponent();
        }

        #endregion

        #region public methods

        /// <param name="reportType">true = user to door, false = user activity</param>
        public static void ShowActivityReport(IEnumerable<DBObject> entities, bool reportType)
        {
            ActivityReportForm frm = new ActivityReportForm();
            // True selects the user-to-door variant, which adds a type check on Entity_1_ID; false
            // keeps only the match on Entity_2_ID.
            if(reportType)
                frm.Text = TS.Translate("User to Door Activity Report");
            else
                frm.Text = TS.Translate("User Activity Report");

            frm.ApplyActivityFilter(entities, reportType);
            frm.Show(ClientMetadataHolder.Instance.MainForm);
        }

        public static void ShowDoorActivityReport(IEnumerable<DBObject> entities)
        {
            ActivityReportForm frm = new ActivityReportForm();
            frm.Text = TS.Translate("Door Activity Report");

            frm.ApplyDoorFilter(entities);
            frm.Show(ClientMetadataHolder.Instance.MainForm);
        }

        public void ApplyActivityFilter(IEnumerable<DBObject> entities, bool reportType)
        {
            // On null or empty input ExtraCriteria keeps the null set in InitializeComponent, so
            // only the recent-day limit applies.
            if (entities == null || entities.Count() == 0)
            {
                return;
            }
            
            // The array is sized from Count() before the loop fills it, so the sequence must yield
            // the same items on each enumeration.
            object[] keys = new object[entities.Count()];
            int index = 0;
            foreach (DBObject e in entities)
            {
                keys[index] = e.GetIdentity();
                index++;
            }

            List<FilterExpression> andFilters = new List<FilterExpression>();
            // A row passes if Entity_2_ID equals any collected identity, so three selected objects
            // give a three-key AnyOf.
            andFilters.Add(Filter.AnyOf("Entity_2_ID", keys));

            if (reportType)
            {
                // Joined by And with the AnyOf, this keeps only rows whose extracted Entity_1_ID
                // type equals 18.
                andFilters.Add(Filter.Equal("^CAST(dbo.Extract_NK_e_type(Entity_1_ID) as INT)", 18));
                m_list.ExtraCriteria = Filter.And(andFilters);
            }
            else
            {
                // The AnyOf filter is used alone, without an And wrapper.
                m_list.ExtraCriteria = andFilters[0];
            }

        }

       

        public void ApplyDoorFilter(IEnumerable<DBObject> entities)
        {
            if (entities == null || entities.Count() == 0)
            {
                return;
            }

            object[] keys = new object[entities.Count()];
            int index = 0;
            foreach (DBObject e in entities)
            {
                keys[index] = e.GetIdentity();
                index++;
            }

            List<FilterExpression> andFilters = new List<FilterExpression>();
            // The door report swaps the columns: the selected objects are matched on Entity_1_ID,
            // and Entity_2_ID's extracted type must equal 1.
            andFilters.Add(Filter.AnyOf("Entity_1_ID", keys));
            andFilters.Add(Filter.Equal("^CAST(dbo.Extract_NK_e_type(Entity_2_ID) as INT)", 1));

            m_list.ExtraCriteria = Filter.And(andFilters);

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_list = new ReviewListPanel();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list.ExtraCriteria = null;
            this.m_list.Location = new System.Drawing.Point(0, 0);
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(916, 369);
            this.m_list.TabIndex = 0;
            // 
            // frmRecentActivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 369);
            this.Controls.Add(this.m_list);
            this.Name = "frmRecentActivity";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("frmReviewMultiSelectDisplay");
            this.Load += new System.EventHandler(this.attachAlarmCreateList_Load);
            this.ResumeLayout(false);
        }

        private void attachAlarmCreateList_Load(object sender, EventArgs e)
        {
            // This runs during Show, after the static methods have already set ExtraCriteria.
            m_list.ApplyRecentSettings(1, RecentReviewUnits.Days);
        }

        private ReviewListPanel m_list;
        private System.ComponentModel.IContainer components = null;

    }
}
