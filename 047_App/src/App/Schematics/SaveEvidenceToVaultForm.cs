/*
 * Offers two ways to supply evidence: choosing an existing file, or setting up an export through
 * the embedded CCTV export control. The constructor gives the control the record time, the linked
 * object and the allowed export commands. Either path closes the dialog with OK, and LoadFromFile
 * tells the caller which one was taken. When it is true the caller reads LoadPath, and otherwise
 * it reads ExportRequest, the time range, the reference and the comment. Closing the window any
 * other way leaves the result as Cancel.
 */
using DevExpress.XtraLayout;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public class SaveEvidenceToVaultForm : DevExpress.XtraEditors.XtraForm
    {
        private bool _LoadFromFile = false;
        private string _LoadPath;

        public SaveEvidenceToVaultForm(DateTime recordTime, DBObject linkedObject, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand exportCommand)
        {
            InitializeComponent();
            DialogResult = DialogResult.Cancel;
            ctlEvidenceExportDetails1.SaveAsVisible = false;
            ctlEvidenceExportDetails1.ExportTime = recordTime;
            ctlEvidenceExportDetails1.Target = linkedObject;
            ctlEvidenceExportDetails1.AllowedExports = exportCommand;
        }

        public bool LoadFromFile { get => _LoadFromFile; set => _LoadFromFile = value; }
        public string LoadPath { get => _LoadPath; set => _LoadPath = value; }
        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand ExportRequest => ctlEvidenceExportDetails1.Command;

        public string EvidenceReference => ctlEvidenceExportDetails1?.FileName;
        /// <summary>
        /// Both time properties fall back to DateTimeOffset.MinValue if the control field is null,
        /// instead of throwing.
        /// </summary>
        public DateTimeOffset StartTime => ctlEvidenceExportDetails1?.StartTime ?? DateTimeOffset.MinValue;
        public DateTimeOffset EndTime => ctlEvidenceExportDetails1?.EndTime ?? DateTimeOffset.MinValue;
        public string EvidenceComment => ctlEvidenceExportDetails1.EvidenceComment;

        private void BtnChooseFromFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new DevExpress.XtraEditors.XtraOpenFileDialog())
            {
                dialog.Multiselect = false;
                // Cancelling the file picker returns early, leaving LoadPath, LoadFromFile and
                // this form unchanged.
                if (dialog.ShowDialog() == DialogResult.Cancel)
                    return;
                LoadPath = dialog.FileName;
            }
            // Set only after a file was actually chosen, so LoadPath is always filled whenever
            // LoadFromFile is true.
            LoadFromFile = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CtlEvidenceExportDetails1_ExportCommandReceived(object sender, EventArgs e)
        {
            // On the export path LoadFromFile is false, so the caller reads ExportRequest and the
            // time range from the control instead of a file path.
            LoadFromFile = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The file button sits in a 62-pixel item at the top, and the export control fills the
        /// rest of the 773-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            btnChooseFromFile = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            ctlEvidenceExportDetails1 = new CctvExportControl();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AutoScroll = false;
            layoutControl1.Controls.Add(btnChooseFromFile);
            layoutControl1.Controls.Add(ctlEvidenceExportDetails1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(640, 773);
            layoutControl1.TabIndex = 1;
            layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnChooseFromFile
            // 
            btnChooseFromFile.Location = new System.Drawing.Point(3, 27);
            btnChooseFromFile.Name = "btnChooseFromFile";
            btnChooseFromFile.Size = new System.Drawing.Size(634, 32);
            btnChooseFromFile.StyleController = layoutControl1;
            btnChooseFromFile.TabIndex = 4;
            btnChooseFromFile.Text = TS.Translate("Choose From File");
            btnChooseFromFile.Click += new EventHandler(BtnChooseFromFile_Click);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(640, 773);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
            layoutControlItem2.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            layoutControlItem2.Control = btnChooseFromFile;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(640, 62);
            layoutControlItem2.Text = TS.Translate("From File");
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem2.TextSize = new System.Drawing.Size(261, 19);
            // 
            // ctlEvidenceExportDetails1
            // 
            ctlEvidenceExportDetails1.Location = new System.Drawing.Point(3, 89);
            ctlEvidenceExportDetails1.Name = "ctlExportCCTVFootage1";
            ctlEvidenceExportDetails1.Size = new System.Drawing.Size(634, 681);
            ctlEvidenceExportDetails1.TabIndex = 0;
            ctlEvidenceExportDetails1.ExportRequested += new EventHandler(CtlEvidenceExportDetails1_ExportCommandReceived);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
            layoutControlItem1.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            layoutControlItem1.Control = ctlEvidenceExportDetails1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 62);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(640, 711);
            layoutControlItem1.Text = TS.Translate("Export From Associated Camera");
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem1.TextSize = new System.Drawing.Size(261, 19);
            // 
            // SaveEvidenceToVaultForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9f, 19f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(640, 773);
            Controls.Add(layoutControl1);
            MinimumSize = new System.Drawing.Size(650, 612);
            Name = "frmSaveEvidenceToVault";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = TS.Translate("Save Evidence to Vault");
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }

        private IContainer components;
        private CctvExportControl ctlEvidenceExportDetails1;
        private LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton btnChooseFromFile;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
    }
}
