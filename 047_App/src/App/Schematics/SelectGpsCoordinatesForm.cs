/*
 * Modal dialog that asks for a latitude and a longitude in two numeric text boxes and returns them
 * as a Vec2D. PickCoordinates shows the form and reads Coordinates only when the dialog ends with
 * OK. Coordinates parses both boxes and stores longitude first, then latitude.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public class SelectGpsCoordinatesForm : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private DevExpress.XtraEditors.TextEdit txtLong;
        private DevExpress.XtraEditors.TextEdit txtLat;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLat;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLong;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public SelectGpsCoordinatesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parses with the current culture and returns null if either box fails to parse. For
        /// example, Lat. 51.5 and Long. -0.1 give Vec2D(-0.1, 51.5).
        /// </summary>
        public Vec2D Coordinates
        {
            get
            {
                double lat, lon;

                if (!double.TryParse(txtLat.Text, out lat))
                    return null;
                if (!double.TryParse(txtLong.Text, out lon))
                    return null;

                return new Vec2D(lon, lat);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // ShowDialog returns this result, so PickCoordinates reads the boxes. Cancel or Escape
            // ends with Cancel through btnCancel.DialogResult and CancelButton.
            DialogResult = DialogResult.OK;
            Close();
        }
        public static Vec2D PickCoordinates()
        {
            using (var frm = new SelectGpsCoordinatesForm())
            {
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return null;
                // This is read inside the using block, before the form and its text boxes are
                // disposed.
                return frm.Coordinates;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            txtLong = new DevExpress.XtraEditors.TextEdit();
            txtLat = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemLat = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemLong = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.txtLong.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.txtLat.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutItemLat).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutItemLong).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Controls.Add(btnOk);
            layoutControl1.Controls.Add(txtLong);
            layoutControl1.Controls.Add(txtLat);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(304, 102);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            btnCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnCancel.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            btnCancel.Location = new System.Drawing.Point(12, 68);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(128, 22);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 8;
            btnCancel.Text = TS.Translate("Cancel");
            // 
            // btnOk
            // 
            btnOk.ImageOptions.Image = (System.Drawing.Image)ImageResources.DBEdit_OK_16x16;
            btnOk.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            btnOk.Location = new System.Drawing.Point(144, 68);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(148, 22);
            btnOk.StyleController = layoutControl1;
            btnOk.TabIndex = 7;
            btnOk.Text = TS.Translate("Ok");
            btnOk.Click += new EventHandler(btnOk_Click);
            // 
            // txtLong
            // 
            txtLong.Location = new System.Drawing.Point(221, 15);
            txtLong.Name = "txtLong";
            txtLong.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            txtLong.Size = new System.Drawing.Size(68, 20);
            txtLong.StyleController = layoutControl1;
            txtLong.TabIndex = 6;
            // 
            // txtLat
            // 
            txtLat.Location = new System.Drawing.Point(80, 15);
            txtLat.Name = "txtLat";
            txtLat.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            txtLat.Size = new System.Drawing.Size(66, 20);
            txtLat.StyleController = layoutControl1;
            txtLat.TabIndex = 5;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutItemLat, layoutItemLong, layoutControlItem1, layoutControlItem2, emptySpaceItem1 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(304, 102);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemLat
            // 
            layoutItemLat.Control = txtLat;
            layoutItemLat.Location = new System.Drawing.Point(0, 0);
            layoutItemLat.Name = "layoutItemLat";
            layoutItemLat.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            layoutItemLat.Size = new System.Drawing.Size(141, 30);
            layoutItemLat.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutItemLat.Text = TS.Translate("Lat.");
            layoutItemLat.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutItemLat.TextSize = new System.Drawing.Size(50, 20);
            layoutItemLat.TextToControlDistance = 5;
            // 
            // layoutItemLong
            // 
            layoutItemLong.Control = txtLong;
            layoutItemLong.Location = new System.Drawing.Point(141, 0);
            layoutItemLong.Name = "layoutItemLong";
            layoutItemLong.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            layoutItemLong.Size = new System.Drawing.Size(143, 30);
            layoutItemLong.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutItemLong.Text = TS.Translate("Long.");
            layoutItemLong.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutItemLong.TextSize = new System.Drawing.Size(50, 20);
            layoutItemLong.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = btnOk;
            layoutControlItem1.Location = new System.Drawing.Point(132, 56);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(152, 26);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = btnCancel;
            layoutControlItem2.Location = new System.Drawing.Point(0, 56);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(132, 26);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 30);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(284, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SelectGpsCoordinatesForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(304, 102);
            ControlBox = false;
            Controls.Add(layoutControl1);
            MinimumSize = new System.Drawing.Size(288, 116);
            Name = "frmSelectGPSCoordinates";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = TS.Translate("Select Map Center");
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.txtLong.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.txtLat.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutItemLat).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutItemLong).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
