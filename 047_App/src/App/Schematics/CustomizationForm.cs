/*
 * Runtime layout customization window with a hidden-items list and a layout tree on two tabs,
 * under a LayoutButtonsPanel that ButtonsVisible can hide. The constructor builds every control in
 * InitializeComponent.
 */
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using IXLAVO.Util;
using DevExpress.XtraLayout.Customization.Controls;
using DevExpress.XtraLayout.Customization;
namespace App.Schematics
{
  public class CustomizationForm : UserCustomizationForm
  {
    private System.ComponentModel.IContainer components;
    private LayoutTreeView layoutTreeView;
    private HiddenItemsList hiddenItemsList;
    private LayoutButtonsPanel buttonsPanel;
    private XtraTabControl tabControl;
    private XtraTabPage hiddenItemsPage;
    private XtraTabPage layoutTreePage;

    /// <summary>
    /// Forwards straight to the panel, so hiding it leaves the tabs in place.
    /// </summary>
    public bool ButtonsVisible
    {
      get
      {
        return this.buttonsPanel.Visible;
      }
      set
      {
        this.buttonsPanel.Visible = value;
      }
    }

    public CustomizationForm()
    {
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The tab control is added before the buttons panel, so the panel docks to the top first and
    /// the tabs fill the rest.
    /// </summary>
    private void InitializeComponent()
    {
      this.layoutTreeView = new LayoutTreeView();
      this.hiddenItemsList = new HiddenItemsList();
      this.buttonsPanel = new LayoutButtonsPanel();
      this.tabControl = new XtraTabControl();
      this.hiddenItemsPage = new XtraTabPage();
      this.layoutTreePage = new XtraTabPage();
      ((System.ComponentModel.ISupportInitialize) this.hiddenItemsList).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.tabControl).BeginInit();
      this.tabControl.SuspendLayout();
      this.hiddenItemsPage.SuspendLayout();
      this.layoutTreePage.SuspendLayout();
      this.SuspendLayout();
      this.layoutTreeView.Dock = DockStyle.Fill;
      this.layoutTreeView.Location = new System.Drawing.Point(0, 0);
      this.layoutTreeView.Name = "layoutTreeView1";
      this.layoutTreeView.Role = TreeViewRoles.Editing;
      this.layoutTreeView.ShowHiddenItemsInTreeView = true;
      this.layoutTreeView.Size = new System.Drawing.Size(196, 244);
      this.hiddenItemsList.Dock = DockStyle.Fill;
      this.hiddenItemsList.Location = new System.Drawing.Point(0, 0);
      this.hiddenItemsList.Name = "hiddenItemsList1";
      this.hiddenItemsList.Size = new System.Drawing.Size(196, 244);
      this.buttonsPanel.Dock = DockStyle.Top;
      this.buttonsPanel.Location = new System.Drawing.Point(10, 10);
      this.buttonsPanel.Name = "buttonsPanel2";
      this.buttonsPanel.Padding = new System.Windows.Forms.Padding(6);
      this.buttonsPanel.Size = new System.Drawing.Size(202, 38);
      this.tabControl.Dock = DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(10, 48);
      this.tabControl.Name = "xtraTabControl1";
      this.tabControl.SelectedTabPage = this.hiddenItemsPage;
      this.tabControl.Size = new System.Drawing.Size(202, 272);
      this.tabControl.TabIndex = 4;
      this.tabControl.TabPages.AddRange(new XtraTabPage[2]
      {
        this.hiddenItemsPage,
        this.layoutTreePage
      });
      this.hiddenItemsPage.Controls.Add((Control) this.hiddenItemsList);
      this.hiddenItemsPage.Name = "xtraTabPage1";
      this.hiddenItemsPage.Size = new System.Drawing.Size(196, 244);
      this.hiddenItemsPage.Text = "Hidden Items".Translate();
      this.layoutTreePage.Controls.Add((Control) this.layoutTreeView);
      this.layoutTreePage.Name = "xtraTabPage2";
      this.layoutTreePage.Size = new System.Drawing.Size(196, 244);
      this.layoutTreePage.Text = "Layout Tree View".Translate();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(222, 330);
      this.Controls.Add((Control) this.tabControl);
      this.Controls.Add((Control) this.buttonsPanel);
      this.MinimumSize = new System.Drawing.Size(228, 320);
      this.Name = "IRCustomizationForm";
      this.Padding = new System.Windows.Forms.Padding(10);
      ((System.ComponentModel.ISupportInitialize) this.hiddenItemsList).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.tabControl).EndInit();
      this.tabControl.ResumeLayout(false);
      this.hiddenItemsPage.ResumeLayout(false);
      this.layoutTreePage.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
