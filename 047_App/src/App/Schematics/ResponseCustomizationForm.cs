/*
 * Builds a layout customization form with two tabs: a list of hidden layout items, selected when
 * the form opens, and a tree of all layout controls that also shows hidden items, with both tab
 * captions passed through TS.Translate.
 */
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Customization.Controls;
using DevExpress.XtraTab;
using IXLAVO.Util;

namespace App.Schematics
{
    public class ResponseCustomizationForm : UserCustomizationForm
    {
        private System.ComponentModel.IContainer components;
        private HiddenItemsList hiddenItemsList1;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage2;
        private XtraTabPage xtraTabPage1;
        private LayoutTreeView layoutTreeView1;

        public ResponseCustomizationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            hiddenItemsList1 = new HiddenItemsList();
            xtraTabControl1 = new XtraTabControl();
            xtraTabPage2 = new XtraTabPage();
            layoutTreeView1 = new LayoutTreeView();
            xtraTabPage1 = new XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(hiddenItemsList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xtraTabControl1)).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage2.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            SuspendLayout();
            // 
            // hiddenItemsList1
            // 
            hiddenItemsList1.Dock = System.Windows.Forms.DockStyle.Fill;
            hiddenItemsList1.Location = new System.Drawing.Point(0, 0);
            hiddenItemsList1.Name = "hiddenItemsList1";
            hiddenItemsList1.Size = new System.Drawing.Size(469, 421);
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraTabControl1.Location = new System.Drawing.Point(5, 5);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage2;
            xtraTabControl1.Size = new System.Drawing.Size(475, 449);
            xtraTabControl1.TabIndex = 3;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            xtraTabPage2,
            xtraTabPage1});
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(hiddenItemsList1);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new System.Drawing.Size(469, 421);
            xtraTabPage2.Text = IXLAVO.Util.TS.Translate("Hidden Items");
            // 
            // layoutTreeView1
            // 
            layoutTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutTreeView1.Location = new System.Drawing.Point(0, 0);
            layoutTreeView1.Name = "layoutTreeView1";
            layoutTreeView1.Role = DevExpress.XtraLayout.Customization.Controls.TreeViewRoles.AllControls;
            layoutTreeView1.ShowHiddenItemsInTreeView = true;
            layoutTreeView1.Size = new System.Drawing.Size(469, 421);
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(layoutTreeView1);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Size = new System.Drawing.Size(469, 421);
            xtraTabPage1.Text = IXLAVO.Util.TS.Translate("Tree View");
            // 
            // ResponseCustomizationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(485, 459);
            Controls.Add(xtraTabControl1);
            MinimumSize = new System.Drawing.Size(200, 97);
            Name = "ResponseCustomizationForm";
            Padding = new System.Windows.Forms.Padding(5);
            ((System.ComponentModel.ISupportInitialize)(hiddenItemsList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xtraTabControl1)).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage2.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
