/*
 * Edits one response plan in a DevExpress user control. A left-hand layout panel holds site, name,
 * last-changed-by, created, modified and notes editors, all bound through one BindingSource; a
 * widget designer fills the right side beyond a splitter. Assigning DataSource stores the object
 * and passes it to both the binding source and the designer. RefreshBindings pushes current values
 * back into the editors, and RefreshNested asks the designer to save its widget state. The
 * constructor must run InitializeComponent first, since that creates the designer and clears its
 * context type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.Modules.Widgets.Items;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Contains controls for editing response plans.
    /// </summary>
    public class EditResponsePlanControl : XtraUserControl, IDataBoundEditor, IHighlightable
    {
        /// <summary>
        /// Creates the control and registers the widgets available in the response plan designer.
        /// </summary>
        public EditResponsePlanControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent: before it the designer field is null, and
            // InitializeComponent itself sets ContextType to null, so an earlier assignment would
            // be lost or would throw.
            ctlResponsePlanDesigner.ContextType = typeof(AlertWidgetContext);
            // Each entry pairs a translated label with the widget item type the designer creates
            // when that label is used.
            ctlResponsePlanDesigner.AddToolboxItems(new List<WidgetDesignControl.ToolboxItem>
            {
                new WidgetDesignControl.ToolboxItem(TS.Translate("Information Box"), typeof(InformationBoxItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Information Display"), typeof(InformationDisplayItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Alert Custom Field"), typeof(CustomFieldItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Action Button"), typeof(ActionButtonItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Alert Details"), typeof(AlertDetailsViewItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Response History"), typeof(ResponseHistoryItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Operator Response"), typeof(OperatorResponseItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("CCTV Stream"), typeof(CCTVItem)),
                new WidgetDesignControl.ToolboxItem(TS.Translate("Browser Item"), typeof(BrowserItem))
            });
        }

        /// <summary>
        /// Sets and gets the data source.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            // Every assignment rebinds at once, so setting the same object again still resets the
            // editors and the designer.
            set {dataSource = value; DataBind();}
        }

        /// <summary>
        /// Only stored and returned by HighLighting; nothing in this class reads it.
        /// </summary>
        private IControlHighlighter highLighting;


        /// <summary>
        /// Gets and sets the highlighting object.
        /// </summary>
        public IControlHighlighter HighLighting { get => highLighting; set => highLighting = value; }

        /// <summary>
        /// Refreshes the binding sources on the control.
        /// </summary>
        public void RefreshBindings()
        {
            // The false argument tells the binding source that the property set is unchanged, so
            // only the values shown in the bound editors are reloaded.
            responsePlanBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Binds the data.
        /// </summary>
        void DataBind()
        {
            // The binding source takes any object, while the designer gets it through an `as`
            // cast. A value that is not a ResponsePlan, or null, leaves the designer with null
            // while the editors still try to bind.
            responsePlanBindingSource.DataSource = dataSource;
            ctlResponsePlanDesigner.DataSource = dataSource as ResponsePlan;
        }

        /// <summary>
        /// Saves the state of the widgets in the response plan designer.
        /// </summary>
        public void RefreshNested()
        {
            // Touches only the designer's widgets; the bound editors are left as they are.
            ctlResponsePlanDesigner.SaveWidgetState();
        }

        /// <summary>
        /// Returns the layout options.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            // Always reports Clean; no state is checked.
            return ValidationOutcome.Clean;
        }

        /// <summary>
        /// Returns the margin options.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            // Always reports Completed without doing any work.
            return SaveResult.Completed;
        }

        /// <summary>
        /// Returns the padding options.
        /// </summary>
        public SaveResult GetPaddingOptions()
        {
            // Always reports Completed without doing any work.
            return SaveResult.Completed;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and owns the binding source, so
            // disposing it also releases the bindings.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            responsePlanBindingSource = new System.Windows.Forms.BindingSource(components);
            m_layout = new IRDataLayoutControl();
            ctlResponsePlanDesigner = new WidgetDesignControl();
            m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            m_editSite = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            m_editMessage = new DevExpress.XtraEditors.MemoEdit();
            m_editName = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ItemForName = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)responsePlanBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layout).BeginInit();
            m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editActor.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editSite.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editMessage.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ItemForName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
            SuspendLayout();
            // 
            // responsePlanBindingSource
            // 
            responsePlanBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Alert.ResponsePlan);
            // 
            // m_layout
            // 
            m_layout.Controls.Add(ctlResponsePlanDesigner);
            m_layout.Controls.Add(m_editDateModified);
            m_layout.Controls.Add(m_editDateCreated);
            m_layout.Controls.Add(m_editActor);
            m_layout.Controls.Add(m_editSite);
            m_layout.Controls.Add(m_editMessage);
            m_layout.Controls.Add(m_editName);
            m_layout.Dock = DockStyle.Fill;
            m_layout.IsPerformingLayoutOperation = false;
            m_layout.Location = new System.Drawing.Point(0, 0);
            m_layout.Name = "m_layout";
            m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(946, 271, 290, 545);
            m_layout.Root = layoutControlGroup1;
            m_layout.Size = new System.Drawing.Size(1396, 636);
            m_layout.TabIndex = 0;
            m_layout.Text = TS.Translate("irDataLayoutControl1");
            // 
            // ctlResponsePlanDesigner
            // 
            ctlResponsePlanDesigner.ContextType = null;
            ctlResponsePlanDesigner.DataSource = null;
            ctlResponsePlanDesigner.Location = new System.Drawing.Point(319, 12);
            ctlResponsePlanDesigner.Name = "ctlEditResponsePlan1";
            ctlResponsePlanDesigner.Size = new System.Drawing.Size(1065, 612);
            ctlResponsePlanDesigner.TabIndex = 13;
            // 
            // m_editDateModified
            // 
            m_editDateModified.DataBindings.Add(new Binding("EditValue", responsePlanBindingSource, "ModifiedDate", true));
            m_editDateModified.EditValue = null;
            m_editDateModified.Location = new System.Drawing.Point(164, 158);
            m_editDateModified.Name = "m_editDateModified";
            m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            m_editDateModified.Properties.ReadOnly = true;
            m_editDateModified.Size = new System.Drawing.Size(146, 20);
            m_editDateModified.StyleController = m_layout;
            m_editDateModified.TabIndex = 12;
            // 
            // m_editDateCreated
            // 
            m_editDateCreated.DataBindings.Add(new Binding("EditValue", responsePlanBindingSource, "CreationDate", true));
            m_editDateCreated.EditValue = null;
            m_editDateCreated.Location = new System.Drawing.Point(12, 158);
            m_editDateCreated.Name = "m_editDateCreated";
            m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            m_editDateCreated.Properties.ReadOnly = true;
            m_editDateCreated.Size = new System.Drawing.Size(148, 20);
            m_editDateCreated.StyleController = m_layout;
            m_editDateCreated.TabIndex = 11;
            // 
            // m_editActor
            // 
            m_editActor.DataBindings.Add(new Binding("EditValue", responsePlanBindingSource, "ModifiedBy", true));
            m_editActor.Location = new System.Drawing.Point(12, 118);
            m_editActor.Name = "m_editActor";
            m_editActor.Properties.ReadOnly = true;
            m_editActor.Size = new System.Drawing.Size(298, 20);
            m_editActor.StyleController = m_layout;
            m_editActor.TabIndex = 10;
            // 
            // m_editSite
            // 
            m_editSite.DataBindings.Add(new Binding("EditValue", responsePlanBindingSource, "Site", true));
            m_editSite.Location = new System.Drawing.Point(12, 28);
            m_editSite.Name = "SiteIRHyperlinkEdit";
            m_editSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            m_editSite.Properties.ReadOnly = false;
            m_editSite.Size = new System.Drawing.Size(298, 20);
            m_editSite.StyleController = m_layout;
            m_editSite.TabIndex = 9;
            // 
            // m_editMessage
            // 
            m_editMessage.DataBindings.Add(new Binding("EditValue", responsePlanBindingSource, "Notes", true));
            m_editMessage.Location = new System.Drawing.Point(12, 198);
            m_editMessage.Name = "memoEdit1";
            m_editMessage.Size = new System.Drawing.Size(298, 426);
            m_editMessage.StyleController = m_layout;
            m_editMessage.TabIndex = 6;
            // 
            // m_editName
            // 
            m_editName.DataBindings.Add(new Binding("EditValue", responsePlanBindingSource, "Name", true));
            m_editName.Location = new System.Drawing.Point(12, 68);
            m_editName.Name = "NameTextEdit";
            m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F);
            m_editName.Properties.Appearance.Options.UseFont = true;
            m_editName.Size = new System.Drawing.Size(298, 30);
            m_editName.StyleController = m_layout;
            m_editName.TabIndex = 5;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, ItemForName, layoutControlItem4, layoutControlItem5, layoutControlItem6, layoutControlItem7, layoutControlItem2, splitterItem1 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(1396, 636);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = m_editMessage;
            layoutControlItem1.CustomizationFormText = TS.Translate("Notes");
            layoutControlItem1.Location = new System.Drawing.Point(0, 170);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(302, 446);
            layoutControlItem1.Text = TS.Translate("Notes");
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem1.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForName
            // 
            ItemForName.Control = m_editName;
            ItemForName.CustomizationFormText = TS.Translate("Name");
            ItemForName.Location = new System.Drawing.Point(0, 40);
            ItemForName.Name = "ItemForName";
            ItemForName.Size = new System.Drawing.Size(302, 50);
            ItemForName.Text = TS.Translate("Name");
            ItemForName.TextLocation = DevExpress.Utils.Locations.Top;
            ItemForName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = m_editSite;
            layoutControlItem4.CustomizationFormText = TS.Translate("Site");
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(302, 40);
            layoutControlItem4.Text = TS.Translate("Site");
            layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem4.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = m_editActor;
            layoutControlItem5.CustomizationFormText = TS.Translate("Last Changed By");
            layoutControlItem5.Location = new System.Drawing.Point(0, 90);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(302, 40);
            layoutControlItem5.Text = TS.Translate("Last Changed By");
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem5.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = m_editDateCreated;
            layoutControlItem6.CustomizationFormText = TS.Translate("Created");
            layoutControlItem6.Location = new System.Drawing.Point(0, 130);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(152, 40);
            layoutControlItem6.Text = TS.Translate("Created");
            layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem6.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = m_editDateModified;
            layoutControlItem7.CustomizationFormText = TS.Translate("Modified");
            layoutControlItem7.Location = new System.Drawing.Point(152, 130);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(150, 40);
            layoutControlItem7.Text = TS.Translate("Modified");
            layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem7.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = ctlResponsePlanDesigner;
            layoutControlItem2.CustomizationFormText = TS.Translate("layoutControlItem2");
            layoutControlItem2.Location = new System.Drawing.Point(307, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(1069, 616);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            splitterItem1.Location = new System.Drawing.Point(302, 0);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new System.Drawing.Size(5, 616);
            // 
            // EditResponsePlan
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_layout);
            Name = "EditResponsePlan";
            Size = new System.Drawing.Size(1396, 636);
            ((System.ComponentModel.ISupportInitialize)responsePlanBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layout).EndInit();
            m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editActor.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editSite.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editMessage.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)ItemForName).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
            ResumeLayout(false);
        }

        #region -------------------------- Fields -----------------------------
        /// <summary>
        /// The last object given to DataSource, of any type; DataBind reads it.
        /// </summary>
        private object dataSource;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts with the ResponsePlan type as its data source, so the editor bindings can resolve
        /// property names before a real plan is assigned.
        /// </summary>
        private System.Windows.Forms.BindingSource responsePlanBindingSource;
        private IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editMessage;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem ItemForName;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private WidgetDesignControl ctlResponsePlanDesigner;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        #endregion

    }
}
