/*
 * Opens a non-modal window listing recent review activity that involves any of the given entities.
 * Either static OpenActivityWindow overload builds the form, calls LoadActivityForEntities to set
 * the grid's filter and recent-period settings, sets the main form as owner, then shows it.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;

namespace App.Schematics
{
    public partial class RecentActivityForm : XtraForm
    {

        public RecentActivityForm()
        {
            InitializeComponent();
        }

        public void LoadActivityForEntities(IEnumerable<long> selectedIds, int recentMostRecentDays, RecentReviewUnits recentReviewUnits)
        {

            // A row matches if any of its five entity slots holds a selected ID; for example, IDs
            // {7, 9} match a row whose Entity_3_ID is 9.
            ctlReview1.ExtraCriteria = Filter.Or(
                                             Filter.AnyOf("Entity_1_ID", selectedIds),
                                             Filter.AnyOf("Entity_2_ID", selectedIds),
                                             Filter.AnyOf("Entity_3_ID", selectedIds),
                                             Filter.AnyOf("Entity_4_ID", selectedIds),
                                             Filter.AnyOf("Entity_5_ID", selectedIds)
               );
            ctlReview1.ApplyRecentSettings(recentMostRecentDays, recentReviewUnits);

        }

        public static void OpenActivityWindow(IEnumerable<Entity> selectedEntities, int recentMostRecentDays, RecentReviewUnits recentReviewUnits)
        {
            // Projects each entity to its ID and hands off to the ID-based overload.
            OpenActivityWindow(selectedEntities.Select(x => x.ID), recentMostRecentDays, recentReviewUnits);
        }

        public static void OpenActivityWindow(IEnumerable<long> ids, int recentMostRecentDays, RecentReviewUnits recentReviewUnits)
        {
            var frm = new RecentActivityForm();
            frm.LoadActivityForEntities(ids, recentMostRecentDays, recentReviewUnits);
            // An owned form stays above its owner and is closed with it.
            frm.Owner = ClientMetadataHolder.Instance.MainForm;
            frm.Show();
        }
    }
}
