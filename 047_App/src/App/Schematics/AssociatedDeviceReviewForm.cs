/*
 * Shows review records linked to a set of integrated devices. The constructor turns the device
 * list into a filter and gives it to the grid as extra criteria, and Load then applies the grid's
 * recent settings. ShowForm builds the form and shows it with the main form as its owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using Systems = IXLAVO.Integriti.DbObjects.Integrations;

namespace App.Schematics
{
    public partial class AssociatedDeviceReviewForm : XtraForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociatedDeviceReviewForm"/> class.
        /// </summary>
        public AssociatedDeviceReviewForm(List<IntegratedDevice> list)
        {
            InitializeComponent();
            ctlReviewFullView1.ExtraCriteria = GenerateCriteria(list);
        }
        /// <summary>
        /// Builds the filter recursively. A device matches on Object_1 or Object_2, devices under
        /// any IntegratedSystem in the list add their own nested filter, and associated entities
        /// add an Entities match. For IDs 5 and 9 with no children or associations, the result is
        /// Object_1 in {5, 9} OR Object_2 in {5, 9}.
        /// </summary>
        private FilterExpression GenerateCriteria(List<IntegratedDevice> list)
        {
            // An empty list yields null, which ends the recursion and leaves the grid with no
            // extra criteria.
            if (!list.Any())
            {
                return null;
            }
            var devCrit = Filter.Or(
                Filter.AnyOf("Object_1", list.Select(x => x.ID)),
                Filter.AnyOf("Object_2", list.Select(x => x.ID))
            );

            // Endpoints
            var endpointCriteria = GenerateCriteria(list
                .OfType<Systems.IntegratedSystem>()
                .SelectMany(x => x.Children)
                .OfType<IntegratedDevice>().ToList());

            if (endpointCriteria != null)
            {
                devCrit = Filter.Or(
                    devCrit,
                    endpointCriteria
                );
            }

            // Cameras
            var cameraAssociations = list.SelectMany(d => d.Associations).Where(a => a.Entity != null);
            if (cameraAssociations.Any())
            {
                devCrit = Filter.Or(
                    devCrit,
                    Filter.AnyOf("Entities", cameraAssociations.Select(a => a.Entity.ID))
                );
            }
            return devCrit;
        }
        private void frmReferralReview_Load(object sender, EventArgs e)
        {
            ctlReviewFullView1.ApplyRecentSettings(1, IXLAVO.Integriti.Client.UI.Modules.ReviewList.RecentReviewUnits.Days);
        }
        /// <summary>
        /// Shows an instance of this form with the given devices. 
        /// This provides a way to instantiate this form cleanly from other forms.
        /// </summary>
        /// <param name="device"></param>
        public static void ShowForm(List<IntegratedDevice> device)
        {
            var frm = new AssociatedDeviceReviewForm(device);
            frm.Show(ClientMetadataHolder.Instance.MainForm);
        }
    }
}
