using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Linq;
using Bindings;
using JacquesPlugin;
using IXLAVO.Util;

namespace JacquesPlugin
{
    public class ctlEditJacquesCallCommand : XtraUserControl, ICommandEditor
    {
        private IContainer components;
        private ImageComboBoxEdit image_cb1;
        private ImageComboBoxEdit image_cb2;
        private BindingSource bindingSource1;
        private TextEdit textEdit1;
        private BindingSource bindingSource2;
        private LayoutControl layoutControl1;
        private LookUpEdit lookUpEdit1;
        private LookUpEdit lookUpEdit2;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;

        public ctlEditJacquesCallCommand()
        {
            this.InitializeComponent();

            foreach (JacquesCallCommandType val in Enum.GetValues(typeof(JacquesCallCommandType)).OfType<JacquesCallCommandType>())
            {
                this.image_cb1.Properties.Items.Add(new ImageComboBoxItem(val.Description(), val));
            }

            foreach (JacquesCallType val in Enum.GetValues(typeof(JacquesCallType)).OfType<JacquesCallType>())
            {
                this.image_cb2.Properties.Items.Add(new ImageComboBoxItem(val.Description(), val));
            }
            this.image_cb2.SelectedIndex = 0;
            this.image_cb1.SelectedIndex = 0;
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Data")]
        public object DataSource
        {
            set
            {
                this.bindingSource1.DataSource = value;
            }
            get
            {
                return this.bindingSource1.DataSource;
            }
        }

        public void InitializeControl(DeviceInfo context)
        {
            List<DeviceInfo> list = new List<DeviceInfo>()
            {
                new DeviceInfo()
                {
                    Description = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Currently assigned device [{0}].", context.ToString()),
                    Id = null
                }
            };
            list.AddRange(context.Children);
            this.bindingSource2.DataSource = list;
        }

        private void image_cb1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetControlVisibilities();
        }

        public void SetControlVisibilities()
        {
            if (string.IsNullOrWhiteSpace(this.image_cb1.Text))
            {
                return;
            }
            JacquesCallCommandType jacquesCallCommandType = (JacquesCallCommandType)this.image_cb1.EditValue;
            this.layoutControlItem5.Visibility = ((jacquesCallCommandType == JacquesCallCommandType.UseCode) ? LayoutVisibility.Never : LayoutVisibility.Always);
            this.layoutControlItem4.Visibility = ((jacquesCallCommandType != JacquesCallCommandType.UseCode) ? LayoutVisibility.Never : LayoutVisibility.Always);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.image_cb1 = new ImageComboBoxEdit();
            this.bindingSource1 = new BindingSource();
            this.layoutControl1 = new LayoutControl();
            this.lookUpEdit1 = new LookUpEdit();
            this.bindingSource2 = new BindingSource();
            this.image_cb2 = new ImageComboBoxEdit();
            this.lookUpEdit2 = new LookUpEdit();
            this.textEdit1 = new TextEdit();
            this.Root = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            ((ISupportInitialize)this.image_cb1.Properties).BeginInit();
            ((ISupportInitialize)this.bindingSource1).BeginInit();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.lookUpEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.bindingSource2).BeginInit();
            ((ISupportInitialize)this.image_cb2.Properties).BeginInit();
            ((ISupportInitialize)this.lookUpEdit2.Properties).BeginInit();
            ((ISupportInitialize)this.textEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.Root).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this.layoutControlItem5).BeginInit();
            this.SuspendLayout();
            // 
            // image_cb1
            // 
            this.image_cb1.DataBindings.Add(new Binding(StringTable.ReadString(54), this.bindingSource1, StringTable.ReadString(73), true));
            this.image_cb1.Location = new System.Drawing.Point(12, 12);
            this.image_cb1.Name = StringTable.ReadString(96);
            this.image_cb1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.image_cb1.Size = new System.Drawing.Size(423, 20);
            this.image_cb1.StyleController = this.layoutControl1;
            this.image_cb1.TabIndex = 3;
            this.image_cb1.SelectedIndexChanged += new EventHandler(this.image_cb1_SelectedIndexChanged);
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(JacquesCallCommandData);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.lookUpEdit1);
            this.layoutControl1.Controls.Add(this.image_cb1);
            this.layoutControl1.Controls.Add(this.image_cb2);
            this.layoutControl1.Controls.Add(this.lookUpEdit2);
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = StringTable.ReadString(119);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(447, 117);
            this.layoutControl1.TabIndex = 11;
            this.layoutControl1.Text = StringTable.ReadString(119);
            // 
            // lookUpEdit1
            // 
            this.lookUpEdit1.DataBindings.Add(new Binding(StringTable.ReadString(54), this.bindingSource1, StringTable.ReadString(148), true));
            this.lookUpEdit1.Location = new System.Drawing.Point(273, 36);
            this.lookUpEdit1.Name = StringTable.ReadString(159);
            this.lookUpEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.lookUpEdit1.Properties.Columns.AddRange(new LookUpColumnInfo[]
            {
                new LookUpColumnInfo(StringTable.ReadString(182), StringTable.ReadString(182), 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
                new LookUpColumnInfo(StringTable.ReadString(191), StringTable.ReadString(208), 55, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending)
            });
            this.lookUpEdit1.Properties.DataSource = this.bindingSource2;
            this.lookUpEdit1.Properties.DisplayMember = StringTable.ReadString(182);
            this.lookUpEdit1.Properties.NullText = StringTable.ReadString(215);
            this.lookUpEdit1.Properties.ValueMember = StringTable.ReadString(191);
            this.lookUpEdit1.Size = new System.Drawing.Size(162, 20);
            this.lookUpEdit1.StyleController = this.layoutControl1;
            this.lookUpEdit1.TabIndex = 12;
            // 
            // bindingSource2
            // 
            this.bindingSource2.DataSource = typeof(DeviceInfo);
            // 
            // image_cb2
            // 
            this.image_cb2.DataBindings.Add(new Binding(StringTable.ReadString(54), this.bindingSource1, StringTable.ReadString(238), true));
            this.image_cb2.Location = new System.Drawing.Point(59, 60);
            this.image_cb2.Name = StringTable.ReadString(255);
            this.image_cb2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.image_cb2.Size = new System.Drawing.Size(376, 20);
            this.image_cb2.StyleController = this.layoutControl1;
            this.image_cb2.TabIndex = 5;
            // 
            // lookUpEdit2
            // 
            this.lookUpEdit2.DataBindings.Add(new Binding(StringTable.ReadString(54), this.bindingSource1, StringTable.ReadString(278), true));
            this.lookUpEdit2.Location = new System.Drawing.Point(59, 36);
            this.lookUpEdit2.Name = StringTable.ReadString(293);
            this.lookUpEdit2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.lookUpEdit2.Properties.Columns.AddRange(new LookUpColumnInfo[]
            {
                new LookUpColumnInfo(StringTable.ReadString(182), StringTable.ReadString(182), 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
                new LookUpColumnInfo(StringTable.ReadString(191), StringTable.ReadString(208), 55, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending)
            });
            this.lookUpEdit2.Properties.DataSource = this.bindingSource2;
            this.lookUpEdit2.Properties.DisplayMember = StringTable.ReadString(182);
            this.lookUpEdit2.Properties.NullText = StringTable.ReadString(215);
            this.lookUpEdit2.Properties.ValueMember = StringTable.ReadString(191);
            this.lookUpEdit2.Size = new System.Drawing.Size(163, 20);
            this.lookUpEdit2.StyleController = this.layoutControl1;
            this.lookUpEdit2.TabIndex = 13;
            // 
            // textEdit1
            // 
            this.textEdit1.DataBindings.Add(new Binding(StringTable.ReadString(54), this.bindingSource1, StringTable.ReadString(320), true));
            this.textEdit1.EditValue = "";
            this.textEdit1.Location = new System.Drawing.Point(59, 84);
            this.textEdit1.Name = StringTable.ReadString(333);
            this.textEdit1.Properties.Mask.EditMask = StringTable.ReadString(348);
            this.textEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEdit1.Properties.NullText = StringTable.ReadString(353);
            this.textEdit1.Size = new System.Drawing.Size(376, 20);
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.TabIndex = 0;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[]
            {
                this.layoutControlItem1,
                this.layoutControlItem2,
                this.layoutControlItem3,
                this.layoutControlItem4,
                this.layoutControlItem5
            });
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = StringTable.ReadString(386);
            this.Root.Size = new System.Drawing.Size(447, 117);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.image_cb1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = StringTable.ReadString(425);
            this.layoutControlItem1.Size = new System.Drawing.Size(427, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lookUpEdit2;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = StringTable.ReadString(468);
            this.layoutControlItem2.Size = new System.Drawing.Size(214, 24);
            this.layoutControlItem2.Text = StringTable.ReadString(503);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(44, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lookUpEdit1;
            this.layoutControlItem3.Location = new System.Drawing.Point(214, 24);
            this.layoutControlItem3.Name = StringTable.ReadString(512);
            this.layoutControlItem3.Size = new System.Drawing.Size(213, 24);
            this.layoutControlItem3.Text = StringTable.ReadString(543);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(44, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.textEdit1;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem4.Name = StringTable.ReadString(548);
            this.layoutControlItem4.Size = new System.Drawing.Size(427, 25);
            this.layoutControlItem4.Text = StringTable.ReadString(581);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(44, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.image_cb2;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem5.Name = StringTable.ReadString(596);
            this.layoutControlItem5.Size = new System.Drawing.Size(427, 24);
            this.layoutControlItem5.Text = StringTable.ReadString(633);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(44, 13);
            // 
            // ctlEditJacquesCallCommand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.MinimumSize = new System.Drawing.Size(266, 93);
            this.Name = StringTable.ReadString(652);
            this.Size = new System.Drawing.Size(447, 117);
            ((ISupportInitialize)this.image_cb1.Properties).EndInit();
            ((ISupportInitialize)this.bindingSource1).EndInit();
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.lookUpEdit1.Properties).EndInit();
            ((ISupportInitialize)this.bindingSource2).EndInit();
            ((ISupportInitialize)this.image_cb2.Properties).EndInit();
            ((ISupportInitialize)this.lookUpEdit2.Properties).EndInit();
            ((ISupportInitialize)this.textEdit1.Properties).EndInit();
            ((ISupportInitialize)this.Root).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this.layoutControlItem5).EndInit();
            this.ResumeLayout(false);
        }
    }
}
