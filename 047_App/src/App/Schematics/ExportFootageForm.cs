/*
 * Hosts a CctvExportControl that fills the form. The constructor seeds that control with the
 * export time, the target device and the allowed exports. When the control raises ExportRequested,
 * the form sends its values to the viewer's ExportFootage, either to a file or to a case, and then
 * closes.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public class ExportFootageForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The viewer that does the export; when null the export call is skipped but the form still
        /// closes.
        /// </summary>
        private CctvViewerControl poCCTVViewerControl;
        private System.ComponentModel.IContainer components;
        private CctvExportControl poControl;

        public ExportFootageForm(CctvViewerControl myCCTVViewerControl, DateTimeOffset selectedDateTime, IXLAVO.Integriti.DbObjects.IntegratedDevice integratedDevice, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand exportCommand)
        {
            // This must run first because it creates poControl; setting its properties before it
            // would throw a NullReferenceException.
            InitializeComponent();

            this.poCCTVViewerControl = myCCTVViewerControl;
           
            this.poControl.ExportTime = selectedDateTime;
            this.poControl.Target = integratedDevice;
            this.poControl.AllowedExports = exportCommand;
        }

        private void ctlExportCCTVFootage_ExportRequest(object sender, EventArgs e)
        {
            // True writes to the chosen SaveDirectory; false exports to a case with the evidence
            // comment and no directory.
            if (this.poControl.SaveToFile)
            {
                this.SaveToFile();          
            }
            else
            {
                this.ExportToCase();            
            }
        }

        private void SaveToFile()
        {
            // The false flag and null comment mark a plain file export; the form passes itself as
            // the last argument.
            this.poCCTVViewerControl?.ExportFootage(this.poControl.Command, this.poControl.SaveDirectory, this.poControl.FileName, false, null, this.poControl.StartTime, this.poControl.EndTime, this);

            this.Close();
        }

        private void ExportToCase()
        {
            this.poCCTVViewerControl?.ExportFootage(this.poControl.Command, null, this.poControl.FileName, true, this.poControl.EvidenceComment, this.poControl.StartTime, this.poControl.EndTime, this);

            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ExportRequested subscription here is the only link from the export control to this
        /// form's export logic.
        /// </summary>
        private void InitializeComponent()
        {
            this.poControl = new CctvExportControl();
            this.SuspendLayout();

            #region poControl
            this.poControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.poControl.Location = new System.Drawing.Point(0, 0);
            this.poControl.Margin = new System.Windows.Forms.Padding(1);
            this.poControl.Name = "ctlExportCCTVFootage1";
            this.poControl.Size = new System.Drawing.Size(583, 542);
            this.poControl.TabIndex = 0;
            this.poControl.ExportRequested += new System.EventHandler(this.ctlExportCCTVFootage_ExportRequest);
            #endregion

            #region this
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 542);
            this.Controls.Add(this.poControl);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(599, 581);
            this.Name = "frmExportCCTVFootage";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Export Footage");
            this.ResumeLayout(false);
            #endregion
        }
    }
}
