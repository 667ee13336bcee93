/*
 * Shows a non-modal window listing either the response history or the detail records of one alert.
 * ShowAlertData creates the form and calls LoadData. LoadData sets the caption from the enum's
 * description and gives the paged list control a query for AlertResponse or AlertDetail rows
 * filtered on that alert. The form is then shown, owned by the main form.
 */
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public class AlertDataForm : XtraForm
    {
        private IContainer components;
        private ActionListControl ctlPagedList1;

        public AlertDataForm()
        {
            InitializeComponent();
        }

        public void LoadData(Alert alert, AlertDataType alertDataShowType)
        {
            Text = EnumDescriptionTypeConverter.GetEnumDescription(alertDataShowType );

            App.Grid.ListQuery filterCard;
            switch (alertDataShowType)
            {
                case AlertDataType.ResponseHistory:
                    filterCard = new App.Grid.ListQuery(typeof(AlertResponse), Filter.Equal("Alert", alert));
                    break;
                case AlertDataType.AlertDetails:
                    filterCard = new App.Grid.ListQuery(typeof(AlertDetail), Filter.Equal("Alert", alert));
                    break;
                // For any other AlertDataType the method returns without adding a filter card, so
                // the list stays empty even though the caption was already replaced.
                default:
                    return;
            }

            ctlPagedList1.AddFilterCards(filterCard);
        }

        public static void ShowAlertData(Alert alert, AlertDataType alertDataShowType)
        {
            // A null alert opens no window at all.
            if (alert == null)
                return;
            var frm1 = new AlertDataForm();
            frm1.LoadData( alert, alertDataShowType );

            frm1.Owner = ClientMetadataHolder.Instance.MainForm;
            frm1.Show();
        }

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
            this.ctlPagedList1 = new ActionListControl();
            this.SuspendLayout();
            // 
            // ctlPagedList1
            // 
            this.ctlPagedList1.Dock = DockStyle.Fill;
            this.ctlPagedList1.ListEmptyText = null;
            this.ctlPagedList1.Location = new Point(0, 0);
            this.ctlPagedList1.Name = "ctlPagedList1";
            this.ctlPagedList1.Size = new Size(775, 200);
            this.ctlPagedList1.TabIndex = 0;
            // 
            // AlertDataForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(775, 200);
            this.Controls.Add(this.ctlPagedList1);
            this.Name = "frmShowAlertData";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("frmShowAlertData");
            this.ResumeLayout(false);
        }
    }
}
