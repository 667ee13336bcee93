using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Camera;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Rectangle = System.Drawing.Rectangle;
using Image = System.Drawing.Image;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class ImageCredentialAcquireControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnGenerateCredential = new DevExpress.XtraEditors.SimpleButton();
            this.pictureEditImageCredential = new DevExpress.XtraEditors.PictureEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemCredentialImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblAllocatedCardNumberLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblAllocatedCardNumber = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemGenerateCredential = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditImageCredential.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCredentialImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCardNumberLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCardNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGenerateCredential)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.btnGenerateCredential);
            this.layoutControl.Controls.Add(this.pictureEditImageCredential);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl1";
            this.layoutControl.Root = this.Root;
            this.layoutControl.Size = new System.Drawing.Size(884, 367);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = TS.Translate("layoutControl1");
            // 
            // btnGenerateCredential
            // 
            this.btnGenerateCredential.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.btnGenerateCredential.Appearance.Options.UseFont = true;
            this.btnGenerateCredential.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnGenerateCredential.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnGenerateCredential.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnGenerateCredential.Location = new System.Drawing.Point(372, 12);
            this.btnGenerateCredential.Name = "btnGenerateCredential";
            this.btnGenerateCredential.Size = new System.Drawing.Size(500, 52);
            this.btnGenerateCredential.StyleController = this.layoutControl;
            this.btnGenerateCredential.TabIndex = 7;
            this.btnGenerateCredential.Text = TS.Translate("Generate Credential");
            this.btnGenerateCredential.Click += new System.EventHandler(this.btnGenerateCredential_Click);
            // 
            // pictureEditImageCredential
            // 
            this.pictureEditImageCredential.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureEditImageCredential.Location = new System.Drawing.Point(12, 12);
            this.pictureEditImageCredential.Name = "pictureEditImageCredential";
            this.pictureEditImageCredential.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditImageCredential.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditImageCredential.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditImageCredential.Properties.NullText = "No Credential Configured";
            this.pictureEditImageCredential.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditImageCredential.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEditImageCredential.Size = new System.Drawing.Size(356, 330);
            this.pictureEditImageCredential.StyleController = this.layoutControl;
            this.pictureEditImageCredential.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.Enabled = false;
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCredentialImage,
            this.lblAllocatedCardNumberLabel,
            this.lblAllocatedCardNumber,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutItemGenerateCredential});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(884, 367);
            this.Root.TextVisible = false;
            // 
            // layoutItemCredentialImage
            // 
            this.layoutItemCredentialImage.Control = this.pictureEditImageCredential;
            this.layoutItemCredentialImage.Location = new System.Drawing.Point(0, 0);
            this.layoutItemCredentialImage.MinSize = new System.Drawing.Size(24, 24);
            this.layoutItemCredentialImage.Name = "layoutItemCredentialImage";
            this.layoutItemCredentialImage.Size = new System.Drawing.Size(360, 334);
            this.layoutItemCredentialImage.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemCredentialImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCredentialImage.TextVisible = false;
            // 
            // lblAllocatedCardNumberLabel
            // 
            this.lblAllocatedCardNumberLabel.AllowHotTrack = false;
            this.lblAllocatedCardNumberLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblAllocatedCardNumberLabel.AppearanceItemCaption.Options.UseFont = true;
            this.lblAllocatedCardNumberLabel.Location = new System.Drawing.Point(360, 56);
            this.lblAllocatedCardNumberLabel.MaxSize = new System.Drawing.Size(0, 50);
            this.lblAllocatedCardNumberLabel.MinSize = new System.Drawing.Size(193, 50);
            this.lblAllocatedCardNumberLabel.Name = "lblAllocatedCardNumberLabel";
            this.lblAllocatedCardNumberLabel.Size = new System.Drawing.Size(252, 50);
            this.lblAllocatedCardNumberLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblAllocatedCardNumberLabel.Text = TS.Translate("Allocated Card Number");
            this.lblAllocatedCardNumberLabel.TextSize = new System.Drawing.Size(234, 24);
            // 
            // lblAllocatedCardNumber
            // 
            this.lblAllocatedCardNumber.AllowHotTrack = false;
            this.lblAllocatedCardNumber.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblAllocatedCardNumber.AppearanceItemCaption.Options.UseFont = true;
            this.lblAllocatedCardNumber.Location = new System.Drawing.Point(612, 56);
            this.lblAllocatedCardNumber.MaxSize = new System.Drawing.Size(0, 50);
            this.lblAllocatedCardNumber.MinSize = new System.Drawing.Size(193, 50);
            this.lblAllocatedCardNumber.Name = "lblAllocatedCardNumber";
            this.lblAllocatedCardNumber.Size = new System.Drawing.Size(252, 50);
            this.lblAllocatedCardNumber.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblAllocatedCardNumber.Text = TS.Translate("No Credential Configured");
            this.lblAllocatedCardNumber.TextSize = new System.Drawing.Size(234, 24);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(360, 106);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(504, 228);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 334);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(864, 13);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemGenerateCredential
            // 
            this.layoutItemGenerateCredential.Control = this.btnGenerateCredential;
            this.layoutItemGenerateCredential.Location = new System.Drawing.Point(360, 0);
            this.layoutItemGenerateCredential.MaxSize = new System.Drawing.Size(0, 56);
            this.layoutItemGenerateCredential.MinSize = new System.Drawing.Size(203, 56);
            this.layoutItemGenerateCredential.Name = "layoutItemGenerateCredential";
            this.layoutItemGenerateCredential.Size = new System.Drawing.Size(504, 56);
            this.layoutItemGenerateCredential.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemGenerateCredential.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGenerateCredential.TextVisible = false;
            // 
            // ImageCredentialAcquireControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "ctlImageCredentialAcquire";
            this.Size = new System.Drawing.Size(884, 367);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditImageCredential.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCredentialImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCardNumberLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCardNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGenerateCredential)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private LayoutControl layoutControl;
        private LayoutControlGroup Root;
        private PictureEdit pictureEditImageCredential;
        private LayoutControlItem layoutItemCredentialImage;
        private SimpleLabelItem lblAllocatedCardNumberLabel;
        private SimpleLabelItem lblAllocatedCardNumber;
        private SimpleButton btnGenerateCredential;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemGenerateCredential;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
    }
}
