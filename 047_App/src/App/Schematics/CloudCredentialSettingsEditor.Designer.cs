namespace App.Schematics
{
    partial class CloudCredentialSettingsEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit rpitemBtnEditEmailSender;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit rpitemBtnEditEmailCustomField;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit rpitemBtnEditSMSSender;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit rpitemBtnEditSMSCustomField;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx rpitemCboEditCloudCredentialType;
        private SearchablePropertyGrid m_propertyGrid;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rpitemBtnEditEmailSender = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.rpitemBtnEditEmailCustomField = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.rpitemBtnEditSMSSender = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.rpitemBtnEditSMSCustomField = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.rpitemCboEditCloudCredentialType = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx();
            this.m_propertyGrid = new SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditEmailSender)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditEmailCustomField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditSMSSender)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditSMSCustomField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemCboEditCloudCredentialType)).BeginInit();
            this.SuspendLayout();
            // 
            // rpitemBtnEditEmailSender
            // 
            this.rpitemBtnEditEmailSender.AutoHeight = false;
            this.rpitemBtnEditEmailSender.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpitemBtnEditEmailSender.Name = "btnEditEmailSender";
            this.rpitemBtnEditEmailSender.ReadOnly = false;
            this.rpitemBtnEditEmailSender.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpitemBtnEditEmailSender_ButtonPressed);
            // 
            // rpitemBtnEditEmailCustomField
            // 
            this.rpitemBtnEditEmailCustomField.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.rpitemBtnEditEmailCustomField.AutoHeight = false;
            this.rpitemBtnEditEmailCustomField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpitemBtnEditEmailCustomField.Name = "btnEditEmailCustomField";
            this.rpitemBtnEditEmailCustomField.ReadOnly = false;
            this.rpitemBtnEditEmailCustomField.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpitemBtnEditEmailCustomField_ButtonPressed);
            // 
            // rpitemBtnEditSMSSender
            // 
            this.rpitemBtnEditSMSSender.AutoHeight = false;
            this.rpitemBtnEditSMSSender.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpitemBtnEditSMSSender.Name = "btnEditSMSSender";
            this.rpitemBtnEditSMSSender.ReadOnly = false;
            this.rpitemBtnEditSMSSender.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpitemBtnEditSMSSender_ButtonPressed);
            // 
            // rpitemBtnEditSMSCustomField
            // 
            this.rpitemBtnEditSMSCustomField.AutoHeight = false;
            this.rpitemBtnEditSMSCustomField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpitemBtnEditSMSCustomField.Name = "btnEditSMSCustomField";
            this.rpitemBtnEditSMSCustomField.ReadOnly = false;
            this.rpitemBtnEditSMSCustomField.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpitemBtnEditSMSCustomField_ButtonPressed);
            // 
            // rpitemCboEditCloudCredentialType
            // 
            this.rpitemCboEditCloudCredentialType.AutoHeight = false;
            this.rpitemCboEditCloudCredentialType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpitemCboEditCloudCredentialType.Name = "cboEditCloudCredentialType";
            this.rpitemCboEditCloudCredentialType.CustomItemDisplayText += new DevExpress.XtraEditors.CustomItemDisplayTextEventHandler(this.rpitemCboEditCloudCredentialType_CustomItemDisplayText);
            this.rpitemCboEditCloudCredentialType.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpitemCboEditCloudCredentialType_EditValueChanging);
            this.rpitemCboEditCloudCredentialType.EditValueChanged += new System.EventHandler(this.rpitemCboEditCloudCredentialType_EditValueChanged);
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.PropertyGrid;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EnableContextMenu = true;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(337, 280);
            this.m_propertyGrid.TabIndex = 0;
            this.m_propertyGrid.CustomRepositoryEditor += this.m_propertyGrid_CustomRepositoryEditor;
            // 
            // CloudCredentialSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_propertyGrid);
            this.Name = "ctlEditCloudCredentialSettings";
            this.Size = new System.Drawing.Size(337, 280);
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditEmailSender)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditEmailCustomField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditSMSSender)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemBtnEditSMSCustomField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitemCboEditCloudCredentialType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
