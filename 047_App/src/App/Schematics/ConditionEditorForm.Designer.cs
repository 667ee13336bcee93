namespace App.Schematics
{
    partial class ConditionEditorForm
        : DevExpress.XtraEditors.XtraForm
    {
        private PropertyExpressionFilterEditor propertyExpressionFilterEditor;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionEditorForm));
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            propertyExpressionFilterEditor = new PropertyExpressionFilterEditor();
            ((System.ComponentModel.ISupportInitialize)(panelControl1)).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            /* panelControl1
             */
            panelControl1.Controls.Add(btnOk);
            panelControl1.Controls.Add(btnCancel);
            panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControl1.Location = new System.Drawing.Point(0, 52);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(655, 33);
            panelControl1.TabIndex = 1;
            /* btnOk
             */
            btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            btnOk.Location = new System.Drawing.Point(487, 5);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 10;
            btnOk.Text = IXLAVO.Util.TS.Translate("OK");
            /* btnCancel
             */
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            btnCancel.Location = new System.Drawing.Point(568, 5);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 9;
            btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            /* propertyExpressionFilterEditor
             */
            propertyExpressionFilterEditor.Appearance.BackColor = System.Drawing.Color.Transparent;
            propertyExpressionFilterEditor.Appearance.Options.UseBackColor = true;
            propertyExpressionFilterEditor.AskUserAtRuntime = (false);
            propertyExpressionFilterEditor.AutoSize = true;
            propertyExpressionFilterEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            propertyExpressionFilterEditor.HostEditor = null;
            propertyExpressionFilterEditor.Location = new System.Drawing.Point(0, 0);
            propertyExpressionFilterEditor.Margin = new System.Windows.Forms.Padding(4);
            propertyExpressionFilterEditor.Name = "propertyExpressionFilterEditor";
            propertyExpressionFilterEditor.PromptAvailable = (false);
            propertyExpressionFilterEditor.Size = new System.Drawing.Size(655, 52);
            propertyExpressionFilterEditor.TabIndex = 2;
            /* frmEditPresenterCondition
             */
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(655, 85);
            Controls.Add(propertyExpressionFilterEditor);
            Controls.Add(panelControl1);
            Name = "frmEditPresenterCondition";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = IXLAVO.Util.TS.Translate("Edit Presenter Rule");
            ((System.ComponentModel.ISupportInitialize)(panelControl1)).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
