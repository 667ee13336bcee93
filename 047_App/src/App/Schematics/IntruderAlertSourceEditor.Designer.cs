using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;
using DevExpress.XtraLayout;

namespace App.Schematics;

public partial class IntruderAlertSourceEditor
{
	private IContainer components;

	private CheckEdit m_chkInputs;

	private CheckEdit m_chkAreas;

	private BindingSource m_bindingSource;

	private EntityCollectionEdit m_editFilterSites;

	private EntityCollectionEdit m_editFilterInputs;

	private EntityCollectionEdit m_editFilterAreas;

	private ReviewTransitionsEdit ctlEditIntruderAlertSource;

	private LayoutControl layoutControl1;

	private LayoutControlGroup layoutControlGroup1;

	private EmptySpaceItem emptySpaceItem1;

	private LayoutControlGroup layoutControlGroup2;

	private LayoutControlItem layoutControlItem1;

	private LayoutControlItem layoutControlItem4;

	private LayoutControlItem layoutControlItem5;

	private LayoutControlItem layoutControlItem6;

	private LayoutControlGroup layoutControlGroup3;

	private LayoutControlItem layoutControlItem2;

	private LayoutControlItem layoutControlItem3;

	private SimpleLabelItem simpleLabelItem1;

	private EmptySpaceItem emptySpaceItem2;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new Container();
		ctlEditIntruderAlertSource = new ReviewTransitionsEdit();
		layoutControl1 = new LayoutControl();
		m_chkInputs = new CheckEdit();
		m_bindingSource = new BindingSource(components);
		m_chkAreas = new CheckEdit();
		m_editFilterSites = new EntityCollectionEdit();
		m_editFilterInputs = new EntityCollectionEdit();
		m_editFilterAreas = new EntityCollectionEdit();
		layoutControlGroup1 = new LayoutControlGroup();
		emptySpaceItem1 = new EmptySpaceItem();
		layoutControlGroup2 = new LayoutControlGroup();
		layoutControlItem1 = new LayoutControlItem();
		layoutControlItem4 = new LayoutControlItem();
		layoutControlItem5 = new LayoutControlItem();
		layoutControlItem6 = new LayoutControlItem();
		layoutControlGroup3 = new LayoutControlGroup();
		layoutControlItem2 = new LayoutControlItem();
		layoutControlItem3 = new LayoutControlItem();
		simpleLabelItem1 = new SimpleLabelItem();
		emptySpaceItem2 = new EmptySpaceItem();
		((ISupportInitialize)ctlEditIntruderAlertSource.EditorSettings).BeginInit();
		((ISupportInitialize)layoutControl1).BeginInit();
		layoutControl1.SuspendLayout();
		((ISupportInitialize)m_chkInputs.Properties).BeginInit();
		((ISupportInitialize)m_bindingSource).BeginInit();
		((ISupportInitialize)m_chkAreas.Properties).BeginInit();
		((ISupportInitialize)m_editFilterSites.Properties).BeginInit();
		((ISupportInitialize)m_editFilterInputs.Properties).BeginInit();
		((ISupportInitialize)m_editFilterAreas.Properties).BeginInit();
		((ISupportInitialize)layoutControlGroup1).BeginInit();
		((ISupportInitialize)emptySpaceItem1).BeginInit();
		((ISupportInitialize)layoutControlGroup2).BeginInit();
		((ISupportInitialize)layoutControlItem1).BeginInit();
		((ISupportInitialize)layoutControlItem4).BeginInit();
		((ISupportInitialize)layoutControlItem5).BeginInit();
		((ISupportInitialize)layoutControlItem6).BeginInit();
		((ISupportInitialize)layoutControlGroup3).BeginInit();
		((ISupportInitialize)layoutControlItem2).BeginInit();
		((ISupportInitialize)layoutControlItem3).BeginInit();
		((ISupportInitialize)simpleLabelItem1).BeginInit();
		((ISupportInitialize)emptySpaceItem2).BeginInit();
		SuspendLayout();
		ctlEditIntruderAlertSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		ctlEditIntruderAlertSource.Location = new Point(134, 144);
		ctlEditIntruderAlertSource.Name = "reviewTransitionsEditor1";
		((RepositoryItemButtonEdit)ctlEditIntruderAlertSource.EditorSettings).Buttons.AddRange(new EditorButton[1] { new EditorButton(ButtonPredefines.Combo) });
		ctlEditIntruderAlertSource.EditorSettings.ShowPopupCloseButton = false;
		ctlEditIntruderAlertSource.Transitions = null;
		ctlEditIntruderAlertSource.Size = new Size(346, 26);
		((BaseControl)ctlEditIntruderAlertSource).StyleController = layoutControl1;
		ctlEditIntruderAlertSource.TabIndex = 9;
		ctlEditIntruderAlertSource.EditValueChanged += ctlEditIntruderAlertSource_EditValueChanged;
		layoutControl1.Controls.Add(m_chkInputs);
		layoutControl1.Controls.Add(m_chkAreas);
		layoutControl1.Controls.Add(ctlEditIntruderAlertSource);
		layoutControl1.Controls.Add(m_editFilterSites);
		layoutControl1.Controls.Add(m_editFilterInputs);
		layoutControl1.Controls.Add(m_editFilterAreas);
		layoutControl1.Dock = DockStyle.Fill;
		layoutControl1.Location = new Point(0, 0);
		layoutControl1.Name = "layoutControl1";
		layoutControl1.Root = layoutControlGroup1;
		layoutControl1.Size = new Size(491, 301);
		layoutControl1.TabIndex = 3;
		layoutControl1.Text = TS.Translate("layoutControl1");
		m_chkInputs.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		m_chkInputs.DataBindings.Add(new Binding("EditValue", m_bindingSource, "GroupByInput", true));
		m_chkInputs.Location = new Point(434, 223);
		m_chkInputs.Margin = new Padding(4);
		m_chkInputs.Name = "m_chkInputs";
		((BaseRepositoryItemCheckEdit)m_chkInputs.Properties).Caption = TS.Translate("Inputs");
		((BaseRepositoryItemCheckEdit)m_chkInputs.Properties).GlyphAlignment = HorzAlignment.Center;
		m_chkInputs.Size = new Size(29, 29);
		((BaseControl)m_chkInputs).StyleController = layoutControl1;
		m_chkInputs.TabIndex = 1;
		m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Alert.IntruderEventAlertSource);
		m_chkAreas.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		m_chkAreas.DataBindings.Add(new Binding("EditValue", m_bindingSource, "GroupByArea", true));
		m_chkAreas.Location = new Point(276, 223);
		m_chkAreas.Margin = new Padding(4);
		m_chkAreas.Name = "m_chkAreas";
		((BaseRepositoryItemCheckEdit)m_chkAreas.Properties).Caption = TS.Translate("Areas");
		((BaseRepositoryItemCheckEdit)m_chkAreas.Properties).GlyphAlignment = HorzAlignment.Center;
		m_chkAreas.Size = new Size(29, 29);
		((BaseControl)m_chkAreas).StyleController = layoutControl1;
		m_chkAreas.TabIndex = 0;
		m_editFilterSites.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		m_editFilterSites.DataBindings.Add(new Binding("EditValue", m_bindingSource, "SiteFilter", true));
		m_editFilterSites.Location = new Point(134, 48);
		m_editFilterSites.Margin = new Padding(4);
		m_editFilterSites.Name = "m_editFilterSites";
		m_editFilterSites.Properties.Buttons.AddRange(new EditorButton[2]
		{
			new EditorButton(ButtonPredefines.Delete),
			new EditorButton()
		});
		((RepositoryItem)m_editFilterSites.Properties).ReadOnly = false;
		m_editFilterSites.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
		m_editFilterSites.Size = new Size(346, 26);
		((BaseControl)m_editFilterSites).StyleController = layoutControl1;
		m_editFilterSites.TabIndex = 0;
		m_editFilterInputs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		m_editFilterInputs.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Inputs", true));
		m_editFilterInputs.Location = new Point(134, 112);
		m_editFilterInputs.Margin = new Padding(4);
		m_editFilterInputs.Name = "m_editFilterInputs";
		m_editFilterInputs.Properties.Buttons.AddRange(new EditorButton[2]
		{
			new EditorButton(ButtonPredefines.Delete),
			new EditorButton()
		});
		((RepositoryItem)m_editFilterInputs.Properties).ReadOnly = false;
		m_editFilterInputs.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
		m_editFilterInputs.Size = new Size(346, 26);
		((BaseControl)m_editFilterInputs).StyleController = layoutControl1;
		m_editFilterInputs.TabIndex = 5;
		m_editFilterAreas.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		m_editFilterAreas.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Areas", true));
		m_editFilterAreas.Location = new Point(134, 80);
		m_editFilterAreas.Margin = new Padding(4);
		m_editFilterAreas.Name = "m_editFilterAreas";
		m_editFilterAreas.Properties.Buttons.AddRange(new EditorButton[2]
		{
			new EditorButton(ButtonPredefines.Delete),
			new EditorButton()
		});
		((RepositoryItem)m_editFilterAreas.Properties).ReadOnly = false;
		m_editFilterAreas.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
		m_editFilterAreas.Size = new Size(346, 26);
		((BaseControl)m_editFilterAreas).StyleController = layoutControl1;
		m_editFilterAreas.TabIndex = 3;
		layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
		layoutControlGroup1.GroupBordersVisible = false;
		layoutControlGroup1.Items.AddRange(new BaseLayoutItem[3] { emptySpaceItem1, layoutControlGroup2, layoutControlGroup3 });
		layoutControlGroup1.Name = "layoutControlGroup1";
		layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
		layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
		layoutControlGroup1.Size = new Size(491, 301);
		layoutControlGroup1.TextVisible = false;
		emptySpaceItem1.AllowHotTrack = false;
		emptySpaceItem1.Location = new Point(0, 257);
		emptySpaceItem1.Name = "emptySpaceItem1";
		emptySpaceItem1.Size = new Size(485, 38);
		emptySpaceItem1.TextSize = new Size(0, 0);
		layoutControlGroup2.Items.AddRange(new BaseLayoutItem[4] { layoutControlItem1, layoutControlItem4, layoutControlItem5, layoutControlItem6 });
		layoutControlGroup2.Location = new Point(0, 0);
		layoutControlGroup2.Name = "layoutGroupFilters";
		layoutControlGroup2.OptionsItemText.TextToControlDistance = 5;
		layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		layoutControlGroup2.Size = new Size(485, 175);
		layoutControlGroup2.Text = TS.Translate("Filters");
		layoutControlItem1.Control = m_editFilterSites;
		layoutControlItem1.Location = new Point(0, 0);
		layoutControlItem1.Name = "layoutItemSites";
		layoutControlItem1.Size = new Size(475, 32);
		layoutControlItem1.Text = TS.Translate("Sites");
		layoutControlItem1.TextSize = new Size(118, 19);
		layoutControlItem4.Control = m_editFilterAreas;
		layoutControlItem4.Location = new Point(0, 32);
		layoutControlItem4.Name = "layoutItemAreas";
		layoutControlItem4.Size = new Size(475, 32);
		layoutControlItem4.Text = TS.Translate("Areas");
		layoutControlItem4.TextSize = new Size(118, 19);
		layoutControlItem5.Control = m_editFilterInputs;
		layoutControlItem5.Location = new Point(0, 64);
		layoutControlItem5.Name = "layoutItemInputs";
		layoutControlItem5.Size = new Size(475, 32);
		layoutControlItem5.Text = TS.Translate("Inputs");
		layoutControlItem5.TextSize = new Size(118, 19);
		layoutControlItem6.Control = ctlEditIntruderAlertSource;
		layoutControlItem6.Location = new Point(0, 96);
		layoutControlItem6.Name = "layoutItemCategories";
		layoutControlItem6.Size = new Size(475, 32);
		layoutControlItem6.Text = TS.Translate("Categories");
		layoutControlItem6.TextSize = new Size(118, 19);
		layoutControlGroup3.Items.AddRange(new BaseLayoutItem[4] { layoutControlItem2, layoutControlItem3, simpleLabelItem1, emptySpaceItem2 });
		layoutControlGroup3.Location = new Point(0, 175);
		layoutControlGroup3.Name = "layoutGroupGrouping";
		layoutControlGroup3.OptionsItemText.TextToControlDistance = 5;
		layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		layoutControlGroup3.Size = new Size(485, 82);
		layoutControlGroup3.Text = TS.Translate("Grouping");
		layoutControlItem2.Control = m_chkAreas;
		layoutControlItem2.Location = new Point(142, 0);
		layoutControlItem2.Name = "layoutControlItem2";
		layoutControlItem2.Size = new Size(158, 35);
		layoutControlItem2.Text = TS.Translate("Areas");
		layoutControlItem2.TextSize = new Size(118, 19);
		layoutControlItem3.Control = m_chkInputs;
		layoutControlItem3.Location = new Point(300, 0);
		layoutControlItem3.Name = "layoutControlItem3";
		layoutControlItem3.Size = new Size(158, 35);
		layoutControlItem3.Text = TS.Translate("Inputs");
		layoutControlItem3.TextSize = new Size(118, 19);
		simpleLabelItem1.AllowHotTrack = false;
		simpleLabelItem1.Location = new Point(0, 0);
		simpleLabelItem1.Name = "simpleLabelItem1";
		simpleLabelItem1.Size = new Size(142, 35);
		simpleLabelItem1.Text = TS.Translate("Group Alerts By:");
		simpleLabelItem1.TextSize = new Size(118, 19);
		emptySpaceItem2.AllowHotTrack = false;
		emptySpaceItem2.Location = new Point(458, 0);
		emptySpaceItem2.Name = "emptySpaceItem2";
		emptySpaceItem2.Size = new Size(17, 35);
		emptySpaceItem2.TextSize = new Size(0, 0);
		base.AutoScaleDimensions = new SizeF(9f, 19f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(layoutControl1);
		base.Margin = new Padding(4);
		MinimumSize = new Size(375, 227);
		base.Name = "ctlEditIntruderAlertSource";
		base.Size = new Size(491, 301);
		((ISupportInitialize)ctlEditIntruderAlertSource.EditorSettings).EndInit();
		((ISupportInitialize)layoutControl1).EndInit();
		layoutControl1.ResumeLayout(false);
		((ISupportInitialize)m_chkInputs.Properties).EndInit();
		((ISupportInitialize)m_bindingSource).EndInit();
		((ISupportInitialize)m_chkAreas.Properties).EndInit();
		((ISupportInitialize)m_editFilterSites.Properties).EndInit();
		((ISupportInitialize)m_editFilterInputs.Properties).EndInit();
		((ISupportInitialize)m_editFilterAreas.Properties).EndInit();
		((ISupportInitialize)layoutControlGroup1).EndInit();
		((ISupportInitialize)emptySpaceItem1).EndInit();
		((ISupportInitialize)layoutControlGroup2).EndInit();
		((ISupportInitialize)layoutControlItem1).EndInit();
		((ISupportInitialize)layoutControlItem4).EndInit();
		((ISupportInitialize)layoutControlItem5).EndInit();
		((ISupportInitialize)layoutControlItem6).EndInit();
		((ISupportInitialize)layoutControlGroup3).EndInit();
		((ISupportInitialize)layoutControlItem2).EndInit();
		((ISupportInitialize)layoutControlItem3).EndInit();
		((ISupportInitialize)simpleLabelItem1).EndInit();
		((ISupportInitialize)emptySpaceItem2).EndInit();
		ResumeLayout(false);
	}
}
