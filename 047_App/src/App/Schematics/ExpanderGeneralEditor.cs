/*
 * Binds an ExpanderModule's Name, Notes and EOLRange1 to editors, and docks a Unibus device viewer
 * in a group below a splitter. Assigning ModuleCache points the binding source at the cached
 * module. It also rebinds when the cache swaps its Module. When the end-of-line editor validates,
 * its value is copied to EOLRange2 through EOLRange4, so all four ranges share one setting.
 */
using DevExpress.Utils;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Windows.Forms;

namespace App.Schematics
{
    public class ExpanderGeneralEditor : XtraUserControl, IModuleEditor
    {
        private ModuleComponentCache _moduleCache;

        private IContainer components;
        private BindingSource bindingSource1;
        private DataLayoutControl dataLayoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private TextEdit txtName;
        private LayoutControlItem layoutControlItem1;
        private IRHyperlinkEdit hypEOLConfig;
        private LayoutControlItem layoutControlItem2;
        private MemoEdit memoEdit1;
        private LayoutControlItem layoutControlItem3;
        private UnibusViewer ctlUnibusViewer1;
        private SplitterControl splitterControl1;
        private GroupControl groupControl1;

        /// <summary>
        /// Setting this connects the editors. A null value leaves the binding source as it was.
        /// </summary>
        public ModuleComponentCache ModuleCache
        {
            get { return _moduleCache; }
            set
            {
                _moduleCache = value;

                BindingComponent();
            }
        }


        private BindingSource _cacheBindingSource { get; set; }

        public BindingSource CacheBindingSource
        {
            get { return _cacheBindingSource;  }
            
            set
            {
                _cacheBindingSource = value;
            }
        }

        public IModuleDashboardQuery Query { get; set; }

        public ExpanderGeneralEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The as-cast yields null when the module is not an ExpanderModule, which empties the
        /// bound editors instead of throwing.
        /// </summary>
        private void BindingComponent()
        {
            if (ModuleCache == null) return;

            bindingSource1.DataSource = ModuleCache.Module as ExpanderModule;

            ModuleCache.PropertyChanged += ModuleCacheOnPropertyChanged;
        }

        /// <summary>
        /// Only a change to "Module" rebinds. Other cache notifications are ignored.
        /// </summary>
        private void ModuleCacheOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Module") && ModuleCache != null)
            {
                bindingSource1.DataSource = ModuleCache.Module as ExpanderModule;
            }
            
        }

        /// <summary>
        /// Runs after the binding has written the edit value into EOLRange1. A value that is not an
        /// EndOfLine becomes null and is assigned to ranges 2 to 4.
        /// </summary>
        private void hypEOLConfig_Validated(object sender, EventArgs e)
        {
            if(ModuleCache == null || ModuleCache.Module is not ExpanderModule)
                return;

            var eol = hypEOLConfig.EditValue as EndOfLine;
            ((ExpanderModule)ModuleCache.Module).EOLRange2 = eol;
            ((ExpanderModule)ModuleCache.Module).EOLRange3 = eol;
            ((ExpanderModule)ModuleCache.Module).EOLRange4 = eol;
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
        /// The binding source starts with the ExpanderModule type as its data source, so the
        /// bindings resolve property names before any instance is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.bindingSource1 = new BindingSource(this.components);
            this.dataLayoutControl1 = new DataLayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.txtName = new TextEdit();
            this.layoutControlItem1 = new LayoutControlItem();
            this.hypEOLConfig = new IRHyperlinkEdit();
            this.layoutControlItem2 = new LayoutControlItem();
            this.memoEdit1 = new MemoEdit();
            this.layoutControlItem3 = new LayoutControlItem();
            this.ctlUnibusViewer1 = new UnibusViewer();
            this.splitterControl1 = new SplitterControl();
            this.groupControl1 = new GroupControl();
            ((ISupportInitialize)this.bindingSource1).BeginInit();
            ((ISupportInitialize)this.dataLayoutControl1).BeginInit();
            this.dataLayoutControl1.SuspendLayout();
            ((ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((ISupportInitialize)this.txtName.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.hypEOLConfig.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.memoEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ExpanderModule);
            // 
            // dataLayoutControl1
            // 
            this.dataLayoutControl1.Controls.Add(this.memoEdit1);
            this.dataLayoutControl1.Controls.Add(this.hypEOLConfig);
            this.dataLayoutControl1.Controls.Add(this.txtName);
            this.dataLayoutControl1.DataSource = this.bindingSource1;
            this.dataLayoutControl1.Dock = DockStyle.Fill;
            this.dataLayoutControl1.Location = new Point(0, 0);
            this.dataLayoutControl1.Name = "dataLayoutControl1";
            this.dataLayoutControl1.Root = this.layoutControlGroup1;
            this.dataLayoutControl1.Size = new Size(766, 210);
            this.dataLayoutControl1.TabIndex = 0;
            this.dataLayoutControl1.Text = TS.Translate("dataLayoutControl1");
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItem3});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new Size(766, 210);
            this.layoutControlGroup1.Text = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.TextVisible = false;
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add(new Binding("EditValue", this.bindingSource1, "Name", true));
            this.txtName.Location = new Point(12, 28);
            this.txtName.Name = "txtName";
            this.txtName.Properties.Appearance.Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtName.Properties.Appearance.Options.UseFont = true;
            this.txtName.Properties.ValidateOnEnterKey = true;
            this.txtName.Size = new Size(403, 30);
            this.txtName.StyleController = this.dataLayoutControl1;
            this.txtName.TabIndex = 6;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtName;
            this.layoutControlItem1.CustomizationFormText = TS.Translate("Name");
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.MaxSize = new Size(407, 50);
            this.layoutControlItem1.MinSize = new Size(407, 50);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(407, 50);
            this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = TS.Translate("Name");
            this.layoutControlItem1.TextLocation = Locations.Top;
            this.layoutControlItem1.TextSize = new Size(53, 13);
            // 
            // hypEOLConfig
            // 
            this.hypEOLConfig.DataBindings.Add(new Binding("EditValue", this.bindingSource1, "EOLRange1", true));
            this.hypEOLConfig.Location = new Point(12, 79);
            this.hypEOLConfig.Name = "hypEOLConfig";
            this.hypEOLConfig.Properties.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hypEOLConfig.Properties.Appearance.Options.UseFont = true;
            this.hypEOLConfig.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Right),
            new EditorButton()});
            this.hypEOLConfig.Properties.ReadOnly = false;
            this.hypEOLConfig.Size = new Size(403, 20);
            this.hypEOLConfig.StyleController = this.dataLayoutControl1;
            this.hypEOLConfig.TabIndex = 7;
            this.hypEOLConfig.Validated += new EventHandler(this.hypEOLConfig_Validated);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.hypEOLConfig;
            this.layoutControlItem2.CustomizationFormText = TS.Translate("EOL Config");
            this.layoutControlItem2.Location = new Point(0, 50);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(407, 140);
            this.layoutControlItem2.Text = TS.Translate("EOL Config");
            this.layoutControlItem2.TextLocation = Locations.Top;
            this.layoutControlItem2.TextSize = new Size(53, 13);
            // 
            // memoEdit1
            // 
            this.memoEdit1.DataBindings.Add(new Binding("EditValue", this.bindingSource1, "Notes", true));
            this.memoEdit1.Location = new Point(419, 28);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new Size(335, 170);
            this.memoEdit1.StyleController = this.dataLayoutControl1;
            this.memoEdit1.TabIndex = 5;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.memoEdit1;
            this.layoutControlItem3.CustomizationFormText = TS.Translate("Notes");
            this.layoutControlItem3.Location = new Point(407, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(339, 190);
            this.layoutControlItem3.Text = TS.Translate("Notes");
            this.layoutControlItem3.TextLocation = Locations.Top;
            this.layoutControlItem3.TextSize = new Size(53, 13);
            // 
            // ctlUnibusViewer1
            // 
            this.ctlUnibusViewer1.CacheBindingSource = null;
            this.ctlUnibusViewer1.Dock = DockStyle.Fill;
            this.ctlUnibusViewer1.Location = new Point(2, 21);
            this.ctlUnibusViewer1.ModuleCache = null;
            this.ctlUnibusViewer1.Name = "ctlUnibusViewer1";
            this.ctlUnibusViewer1.Query = null;
            this.ctlUnibusViewer1.Size = new Size(762, 106);
            this.ctlUnibusViewer1.TabIndex = 1;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = DockStyle.Bottom;
            this.splitterControl1.Location = new Point(0, 210);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new Size(766, 5);
            this.splitterControl1.TabIndex = 2;
            this.splitterControl1.TabStop = false;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ctlUnibusViewer1);
            this.groupControl1.Dock = DockStyle.Bottom;
            this.groupControl1.Location = new Point(0, 215);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(766, 129);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = TS.Translate("Unibus Devices");
            // 
            // ExpanderGeneralEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataLayoutControl1);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.groupControl1);
            this.Name = "ctlExpanderGeneralEditor";
            this.Size = new Size(766, 344);
            ((ISupportInitialize)this.bindingSource1).EndInit();
            ((ISupportInitialize)this.dataLayoutControl1).EndInit();
            this.dataLayoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((ISupportInitialize)this.txtName.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.hypEOLConfig.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.memoEdit1.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
