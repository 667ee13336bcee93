namespace IXLAVO.SchemaManager
{
    partial class frmDbConfiguration
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDbConfiguration));
            this.m_txtDataSource = new System.Windows.Forms.TextBox();
            this.m_lblInstanceName = new System.Windows.Forms.Label();
            this.m_btnSearch = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_lblConnectionStatus = new System.Windows.Forms.Label();
            this.m_txtConnectionStatus = new System.Windows.Forms.TextBox();
            this.m_btnRefreshConnectionStatus = new System.Windows.Forms.Button();
            this.m_btnEditConnectionString = new System.Windows.Forms.Button();
            this.m_txtServerInfo = new System.Windows.Forms.TextBox();
            this.m_lblServerInfo = new System.Windows.Forms.Label();
            this.m_btnCreateDB = new System.Windows.Forms.Button();
            this.m_btnDetail = new System.Windows.Forms.Button();
            this.m_btnDropDatabase = new System.Windows.Forms.Button();
            this.m_btnRestoreDatabase = new System.Windows.Forms.Button();
            this.m_btnBackupDatabase = new System.Windows.Forms.Button();
            this.m_btnRepair = new System.Windows.Forms.Button();
            this.m_chkAdvanced = new System.Windows.Forms.CheckBox();
            this.m_btnMaintenance = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_txtDataSource
            // 
            this.m_txtDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDataSource.Location = new System.Drawing.Point(111, 31);
            this.m_txtDataSource.Name = "m_txtDataSource";
            this.m_txtDataSource.Size = new System.Drawing.Size(298, 20);
            this.m_txtDataSource.TabIndex = 0;
            this.m_txtDataSource.TextChanged += new System.EventHandler(this.m_txtDataSource_TextChanged);
            // 
            // m_lblInstanceName
            // 
            this.m_lblInstanceName.AutoSize = true;
            this.m_lblInstanceName.Location = new System.Drawing.Point(14, 34);
            this.m_lblInstanceName.Name = "lblInstanceName";
            this.m_lblInstanceName.Size = new System.Drawing.Size(82, 13);
            this.m_lblInstanceName.TabIndex = 1;
            this.m_lblInstanceName.Text = IXLAVO.Util.TS.Translate("Server Instance");
            // 
            // m_btnSearch
            // 
            this.m_btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSearch.Location = new System.Drawing.Point(415, 29);
            this.m_btnSearch.Name = "btnSearchForInstance";
            this.m_btnSearch.Size = new System.Drawing.Size(75, 23);
            this.m_btnSearch.TabIndex = 2;
            this.m_btnSearch.Text = IXLAVO.Util.TS.Translate("Search");
            this.m_btnSearch.UseVisualStyleBackColor = true;
            this.m_btnSearch.Click += new System.EventHandler(this.SearchForInstance_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(496, 242);
            this.m_btnOK.Name = "btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 3;
            this.m_btnOK.Text = IXLAVO.Util.TS.Translate("OK");
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(417, 242);
            this.m_btnCancel.Name = "btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_lblConnectionStatus
            // 
            this.m_lblConnectionStatus.AutoSize = true;
            this.m_lblConnectionStatus.Location = new System.Drawing.Point(14, 112);
            this.m_lblConnectionStatus.Name = "lblConnectionStatus";
            this.m_lblConnectionStatus.Size = new System.Drawing.Size(86, 13);
            this.m_lblConnectionStatus.TabIndex = 5;
            this.m_lblConnectionStatus.Text = IXLAVO.Util.TS.Translate("Database Status");
            // 
            // m_txtConnectionStatus
            // 
            this.m_txtConnectionStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtConnectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtConnectionStatus.Location = new System.Drawing.Point(111, 109);
            this.m_txtConnectionStatus.Name = "m_txtConnectionStatus";
            this.m_txtConnectionStatus.ReadOnly = true;
            this.m_txtConnectionStatus.Size = new System.Drawing.Size(377, 26);
            this.m_txtConnectionStatus.TabIndex = 6;
            this.m_txtConnectionStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_btnRefreshConnectionStatus
            // 
            this.m_btnRefreshConnectionStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRefreshConnectionStatus.Location = new System.Drawing.Point(496, 60);
            this.m_btnRefreshConnectionStatus.Name = "btnRefreshConnectionStatus";
            this.m_btnRefreshConnectionStatus.Size = new System.Drawing.Size(75, 23);
            this.m_btnRefreshConnectionStatus.TabIndex = 7;
            this.m_btnRefreshConnectionStatus.Text = IXLAVO.Util.TS.Translate("Refresh");
            this.m_btnRefreshConnectionStatus.UseVisualStyleBackColor = true;
            this.m_btnRefreshConnectionStatus.Click += new System.EventHandler(this.m_btnRefreshConnectionStatus_Click);
            // 
            // m_btnEditConnectionString
            // 
            this.m_btnEditConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnEditConnectionString.Location = new System.Drawing.Point(496, 29);
            this.m_btnEditConnectionString.Name = "btnEditConnectionString";
            this.m_btnEditConnectionString.Size = new System.Drawing.Size(75, 23);
            this.m_btnEditConnectionString.TabIndex = 10;
            this.m_btnEditConnectionString.Text = IXLAVO.Util.TS.Translate("Advanced");
            this.m_btnEditConnectionString.UseVisualStyleBackColor = true;
            this.m_btnEditConnectionString.Click += new System.EventHandler(this.m_btnEditConnectionString_Click);
            // 
            // m_txtServerInfo
            // 
            this.m_txtServerInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtServerInfo.Location = new System.Drawing.Point(111, 63);
            this.m_txtServerInfo.Name = "m_txtServerInfo";
            this.m_txtServerInfo.ReadOnly = true;
            this.m_txtServerInfo.Size = new System.Drawing.Size(377, 20);
            this.m_txtServerInfo.TabIndex = 9;
            // 
            // m_lblServerInfo
            // 
            this.m_lblServerInfo.AutoSize = true;
            this.m_lblServerInfo.Location = new System.Drawing.Point(12, 66);
            this.m_lblServerInfo.Name = "lblServerInfo";
            this.m_lblServerInfo.Size = new System.Drawing.Size(59, 13);
            this.m_lblServerInfo.TabIndex = 8;
            this.m_lblServerInfo.Text = IXLAVO.Util.TS.Translate("Server Info");
            // 
            // m_btnCreateDB
            // 
            this.m_btnCreateDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnCreateDB.Enabled = false;
            this.m_btnCreateDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnCreateDB.Location = new System.Drawing.Point(111, 167);
            this.m_btnCreateDB.Name = "btnCreateDB";
            this.m_btnCreateDB.Size = new System.Drawing.Size(294, 30);
            this.m_btnCreateDB.TabIndex = 1;
            this.m_btnCreateDB.Text = IXLAVO.Util.TS.Translate("Create New");
            this.m_btnCreateDB.UseVisualStyleBackColor = true;
            this.m_btnCreateDB.Click += new System.EventHandler(this.btnCreateDB_Click);
            // 
            // m_btnDetail
            // 
            this.m_btnDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDetail.Location = new System.Drawing.Point(496, 112);
            this.m_btnDetail.Name = "btnDetail";
            this.m_btnDetail.Size = new System.Drawing.Size(75, 23);
            this.m_btnDetail.TabIndex = 11;
            this.m_btnDetail.Text = IXLAVO.Util.TS.Translate("Detail");
            this.m_btnDetail.UseVisualStyleBackColor = true;
            this.m_btnDetail.Click += new System.EventHandler(this.m_btnDetail_Click);
            // 
            // m_btnDropDatabase
            // 
            this.m_btnDropDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnDropDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnDropDatabase.Location = new System.Drawing.Point(255, 234);
            this.m_btnDropDatabase.Name = "btnDropDatabase";
            this.m_btnDropDatabase.Size = new System.Drawing.Size(104, 23);
            this.m_btnDropDatabase.TabIndex = 13;
            this.m_btnDropDatabase.Text = IXLAVO.Util.TS.Translate("Delete Database");
            this.m_btnDropDatabase.UseVisualStyleBackColor = true;
            this.m_btnDropDatabase.Visible = false;
            this.m_btnDropDatabase.Click += new System.EventHandler(this.m_btnDropDatabase_Click);
            // 
            // m_btnRestoreDatabase
            // 
            this.m_btnRestoreDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRestoreDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.m_btnRestoreDatabase.Location = new System.Drawing.Point(417, 203);
            this.m_btnRestoreDatabase.Name = "btnRestoreDatabase";
            this.m_btnRestoreDatabase.Size = new System.Drawing.Size(154, 30);
            this.m_btnRestoreDatabase.TabIndex = 14;
            this.m_btnRestoreDatabase.Text = IXLAVO.Util.TS.Translate("Restore");
            this.m_btnRestoreDatabase.UseVisualStyleBackColor = true;
            this.m_btnRestoreDatabase.Click += new System.EventHandler(this.m_btnRestoreDatabase_Click);
            // 
            // m_btnBackupDatabase
            // 
            this.m_btnBackupDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBackupDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.m_btnBackupDatabase.Location = new System.Drawing.Point(417, 167);
            this.m_btnBackupDatabase.Name = "btnBackupDatabase";
            this.m_btnBackupDatabase.Size = new System.Drawing.Size(154, 30);
            this.m_btnBackupDatabase.TabIndex = 15;
            this.m_btnBackupDatabase.Text = IXLAVO.Util.TS.Translate("Backup");
            this.m_btnBackupDatabase.UseVisualStyleBackColor = true;
            this.m_btnBackupDatabase.Click += new System.EventHandler(this.m_btnBackupDatabase_Click_1);
            // 
            // m_btnRepair
            // 
            this.m_btnRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnRepair.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnRepair.Location = new System.Drawing.Point(145, 234);
            this.m_btnRepair.Name = "btnRepair";
            this.m_btnRepair.Size = new System.Drawing.Size(104, 23);
            this.m_btnRepair.TabIndex = 16;
            this.m_btnRepair.Text = IXLAVO.Util.TS.Translate("Repair");
            this.m_btnRepair.UseVisualStyleBackColor = true;
            this.m_btnRepair.Visible = false;
            this.m_btnRepair.Click += new System.EventHandler(this.m_btnReapair_Click);
            // 
            // m_chkAdvanced
            // 
            this.m_chkAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkAdvanced.AutoSize = true;
            this.m_chkAdvanced.Location = new System.Drawing.Point(111, 211);
            this.m_chkAdvanced.Name = "chkAdvanced";
            this.m_chkAdvanced.Size = new System.Drawing.Size(144, 17);
            this.m_chkAdvanced.TabIndex = 17;
            this.m_chkAdvanced.Text = IXLAVO.Util.TS.Translate("Show Advanced Options");
            this.m_chkAdvanced.UseVisualStyleBackColor = true;
            this.m_chkAdvanced.CheckedChanged += new System.EventHandler(this.m_chkAdvanced_CheckedChanged);
            // 
            // m_btnMaintenance
            // 
            this.m_btnMaintenance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnMaintenance.Location = new System.Drawing.Point(41, 234);
            this.m_btnMaintenance.Name = "btnMaintenance";
            this.m_btnMaintenance.Size = new System.Drawing.Size(98, 23);
            this.m_btnMaintenance.TabIndex = 19;
            this.m_btnMaintenance.Text = IXLAVO.Util.TS.Translate("Space Used");
            this.m_btnMaintenance.UseVisualStyleBackColor = true;
            this.m_btnMaintenance.Visible = false;
            this.m_btnMaintenance.Click += new System.EventHandler(this.m_btnMaintenance_Click);
            // 
            // frmDbConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(581, 277);
            this.Controls.Add(this.m_btnMaintenance);
            this.Controls.Add(this.m_chkAdvanced);
            this.Controls.Add(this.m_btnRepair);
            this.Controls.Add(this.m_btnBackupDatabase);
            this.Controls.Add(this.m_btnRestoreDatabase);
            this.Controls.Add(this.m_btnDetail);
            this.Controls.Add(this.m_txtServerInfo);
            this.Controls.Add(this.m_lblServerInfo);
            this.Controls.Add(this.m_btnEditConnectionString);
            this.Controls.Add(this.m_btnCreateDB);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnRefreshConnectionStatus);
            this.Controls.Add(this.m_txtConnectionStatus);
            this.Controls.Add(this.m_btnSearch);
            this.Controls.Add(this.m_lblConnectionStatus);
            this.Controls.Add(this.m_lblInstanceName);
            this.Controls.Add(this.m_txtDataSource);
            this.Controls.Add(this.m_btnDropDatabase);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDbConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("#@PRODUCT_NAME@# Database Configuration");
            this.Shown += new System.EventHandler(this.frmDbConfiguration_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox m_txtDataSource;
        private System.Windows.Forms.Label m_lblInstanceName;
        private System.Windows.Forms.Button m_btnSearch;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label m_lblConnectionStatus;
        private System.Windows.Forms.TextBox m_txtConnectionStatus;
        private System.Windows.Forms.Button m_btnRefreshConnectionStatus;
        private System.Windows.Forms.TextBox m_txtServerInfo;
        private System.Windows.Forms.Label m_lblServerInfo;
        private System.Windows.Forms.Button m_btnEditConnectionString;
        private System.Windows.Forms.Button m_btnCreateDB;
        private System.Windows.Forms.Button m_btnDetail;
        private System.Windows.Forms.Button m_btnDropDatabase;
        private System.Windows.Forms.Button m_btnRestoreDatabase;
        private System.Windows.Forms.Button m_btnBackupDatabase;
        private System.Windows.Forms.Button m_btnRepair;
        private System.Windows.Forms.CheckBox m_chkAdvanced;
        private System.Windows.Forms.Button m_btnMaintenance;
    }
}
