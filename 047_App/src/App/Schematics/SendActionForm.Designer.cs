namespace App.Schematics
{
    partial class SendActionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSendActionDeassert = new DevExpress.XtraEditors.SimpleButton();
            this.btnSendActionAssert = new DevExpress.XtraEditors.SimpleButton();
            this.m_popupEditGenerateRest = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.m_richEditCommand = new DevExpress.XtraRichEdit.RichEditControl();
            this.m_propertyGrid = new SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupEditGenerateRest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSendActionDeassert
            // 
            this.btnSendActionDeassert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendActionDeassert.Location = new System.Drawing.Point(335, 349);
            this.btnSendActionDeassert.Name = "btnSendActionDeassert";
            this.btnSendActionDeassert.Size = new System.Drawing.Size(75, 23);
            this.btnSendActionDeassert.TabIndex = 1;
            this.btnSendActionDeassert.Text = IXLAVO.Util.TS.Translate("Deassert");
            this.btnSendActionDeassert.Click += new System.EventHandler(this.btnSendDeassert_Click);
            // 
            // btnSendActionAssert
            // 
            this.btnSendActionAssert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendActionAssert.Location = new System.Drawing.Point(254, 349);
            this.btnSendActionAssert.Name = "btnSendActionAssert";
            this.btnSendActionAssert.Size = new System.Drawing.Size(75, 23);
            this.btnSendActionAssert.TabIndex = 2;
            this.btnSendActionAssert.Text = IXLAVO.Util.TS.Translate("Assert");
            this.btnSendActionAssert.Click += new System.EventHandler(this.btnSendAssert_Click);
            // 
            // m_popupEditGenerateRest
            // 
            this.m_popupEditGenerateRest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_popupEditGenerateRest.EditValue = "Generate REST Command";
            this.m_popupEditGenerateRest.Location = new System.Drawing.Point(12, 352);
            this.m_popupEditGenerateRest.Name = "m_popupEditGenerateRest";
            this.m_popupEditGenerateRest.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_popupEditGenerateRest.Properties.PopupControl = this.popupContainerControl1;
            this.m_popupEditGenerateRest.Properties.PopupFormSize = new System.Drawing.Size(550, 250);
            this.m_popupEditGenerateRest.Size = new System.Drawing.Size(176, 20);
            this.m_popupEditGenerateRest.TabIndex = 5;
            this.m_popupEditGenerateRest.Popup += new System.EventHandler(this.m_popupEditGenerateRest_Popup);
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.m_richEditCommand);
            this.popupContainerControl1.Location = new System.Drawing.Point(238, 278);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(91, 42);
            this.popupContainerControl1.TabIndex = 6;
            // 
            // m_richEditCommand
            // 
            this.m_richEditCommand.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.m_richEditCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.m_richEditCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_richEditCommand.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.m_richEditCommand.Location = new System.Drawing.Point(0, 0);
            this.m_richEditCommand.Name = "m_richEditCommand";
            this.m_richEditCommand.ReadOnly = true;
            this.m_richEditCommand.Size = new System.Drawing.Size(91, 42);
            this.m_richEditCommand.TabIndex = 0;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Category;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(422, 337);
            this.m_propertyGrid.TabIndex = 0;
            // 
            // frmSendAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 384);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.m_popupEditGenerateRest);
            this.Controls.Add(this.btnSendActionAssert);
            this.Controls.Add(this.btnSendActionDeassert);
            this.Controls.Add(this.m_propertyGrid);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(376, 267);
            this.Name = "frmSendAction";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Send Action");
            ((System.ComponentModel.ISupportInitialize)(this.m_popupEditGenerateRest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.SimpleButton btnSendActionDeassert;
        private DevExpress.XtraEditors.SimpleButton btnSendActionAssert;
        private DevExpress.XtraEditors.PopupContainerEdit m_popupEditGenerateRest;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraRichEdit.RichEditControl m_richEditCommand;
    }
}
