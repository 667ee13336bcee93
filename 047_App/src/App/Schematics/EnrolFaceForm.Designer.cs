using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;
using System.Windows.Forms;


namespace App.Schematics
{
    public partial class EnrolFaceForm
    {
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.layoutControl1 = new LayoutControl();
            this.lblWarning = new LabelControl();
            this.btnSave = new SimpleButton();
            this.btnDiscardFace = new SimpleButton();
            this.btnVerifyFace = new SimpleButton();
            this.pictureEditFaceImage = new PictureEdit();
            this.btnScanFace = new SimpleButton();
            this.Root = new LayoutControlGroup();
            this.layoutItemScanFace = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.lblScanOptions = new SimpleLabelItem();
            this.lblVerificationRequired = new SimpleLabelItem();
            this.layoutItemFaceImage = new LayoutControlItem();
            this.lblScanDetails = new SimpleLabelItem();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.lblScanQuality = new SimpleLabelItem();
            this.layoutItemWarning = new LayoutControlItem();
            this.lblFacesEnrolled = new SimpleLabelItem();
            this.lblMinimumFaces = new SimpleLabelItem();
            this.lblMinimumScanQuality = new SimpleLabelItem();
            this.cboFaceModel = new ImageComboBoxEditEx();
            this.layoutItemFaceModel = new LayoutControlItem();

            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditFaceImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanFace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerificationRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFaceImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFacesEnrolled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumFaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumScanQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboFaceModel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFaceModel)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblWarning);
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.btnDiscardFace);
            this.layoutControl1.Controls.Add(this.btnVerifyFace);
            this.layoutControl1.Controls.Add(this.pictureEditFaceImage);
            this.layoutControl1.Controls.Add(this.cboFaceModel);
            this.layoutControl1.Controls.Add(this.btnScanFace);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(341, 392);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.Options.UseTextOptions = true;
            this.lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWarning.Location = new System.Drawing.Point(5, 315);
            this.lblWarning.Margin = new Padding(2);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(331, 32);
            this.lblWarning.StyleController = this.layoutControl1;
            this.lblWarning.TabIndex = 10;
            this.lblWarning.Text = TS.Translate(" ");
            // 
            // btnSave
            // 
            this.btnSave.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSave.ImageOptions.ImageToTextIndent = 10;
            this.btnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.btnSave.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnSave.Location = new System.Drawing.Point(124, 365);
            this.btnSave.Margin = new Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(212, 22);
            this.btnSave.StyleController = layoutControl1;
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = TS.Translate("Save");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDiscardFace
            //
            this.btnDiscardFace.Enabled = false;
            this.btnDiscardFace.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnDiscardFace.ImageOptions.ImageToTextIndent = 10;
            this.btnDiscardFace.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnDiscardFace.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnDiscardFace.Location = new System.Drawing.Point(124, 289);
            this.btnDiscardFace.Margin = new Padding(2);
            this.btnDiscardFace.Name = "btnDiscardFace";
            this.btnDiscardFace.Size = new System.Drawing.Size(212, 22);
            this.btnDiscardFace.StyleController = layoutControl1;
            this.btnDiscardFace.TabIndex = 8;
            this.btnDiscardFace.Text = TS.Translate("Discard Face");
            this.btnDiscardFace.Click += new System.EventHandler(this.btnDiscardFace_Click);
            // 
            // btnVerifyFace
            //
            this.btnVerifyFace.Enabled = false;
            this.btnVerifyFace.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnVerifyFace.ImageOptions.ImageToTextIndent = 10;
            this.btnVerifyFace.ImageOptions.SvgImage = ImageResources.Icon_Tick;
            this.btnVerifyFace.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnVerifyFace.Location = new System.Drawing.Point(5, 289);
            this.btnVerifyFace.Margin = new Padding(2);
            this.btnVerifyFace.Name = "btnVerifyFace";
            this.btnVerifyFace.Size = new System.Drawing.Size(115, 22);
            this.btnVerifyFace.StyleController = layoutControl1;
            this.btnVerifyFace.TabIndex = 7;
            this.btnVerifyFace.Text = TS.Translate("Verify Face");
            this.btnVerifyFace.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // pictureEditFaceImage
            // 
            this.pictureEditFaceImage.Location = new System.Drawing.Point(95, 134);
            this.pictureEditFaceImage.Margin = new Padding(2);
            this.pictureEditFaceImage.MaximumSize = new System.Drawing.Size(150, 0);
            this.pictureEditFaceImage.Name = "pictureEditFaceImage";
            this.pictureEditFaceImage.Properties.AllowFocused = false;
            this.pictureEditFaceImage.Properties.Appearance.BackColor = System.Drawing.Color.LightGray;
            this.pictureEditFaceImage.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditFaceImage.Properties.NullText = "Face Not Acquired";
            this.pictureEditFaceImage.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            this.pictureEditFaceImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEditFaceImage.Size = new System.Drawing.Size(150, 96);
            this.pictureEditFaceImage.StyleController = layoutControl1;
            this.pictureEditFaceImage.TabIndex = 6;
            // 
            // btnScanFace
            //
            this.btnScanFace.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnScanFace.ImageOptions.ImageToTextIndent = 10;
            this.btnScanFace.ImageOptions.SvgImage = ImageResources.Icon_EnrolFace;
            this.btnScanFace.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnScanFace.Location = new System.Drawing.Point(5, 83);
            this.btnScanFace.Margin = new Padding(2);
            this.btnScanFace.Name = "btnScanFace";
            this.btnScanFace.Size = new System.Drawing.Size(331, 47);
            this.btnScanFace.StyleController = layoutControl1;
            this.btnScanFace.TabIndex = 4;
            this.btnScanFace.Text = TS.Translate("Scan Face");
            this.btnScanFace.Click += new System.EventHandler(this.btnScanFace_Click);
            // 
            // Root
            //
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.layoutItemScanFace,
            this.emptySpaceItem1,
            this.lblScanOptions,
            this.lblVerificationRequired,
            this.layoutItemFaceModel,
            this.layoutItemFaceImage,
            this.lblScanDetails,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.lblScanQuality,
            this.layoutItemWarning,
            this.lblFacesEnrolled,
            this.lblMinimumFaces,
            this.lblMinimumScanQuality});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.Root.Size = new System.Drawing.Size(341, 392);
            this.Root.TextVisible = false;
            // 
            // layoutItemScanFace
            // 
            this.layoutItemScanFace.Control = this.btnScanFace;
            this.layoutItemScanFace.Location = new System.Drawing.Point(0, 78);
            this.layoutItemScanFace.MinSize = new System.Drawing.Size(77, 25);
            this.layoutItemScanFace.Name = "layoutItemScanFace";
            this.layoutItemScanFace.Size = new System.Drawing.Size(335, 51);
            this.layoutItemScanFace.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemScanFace.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemScanFace.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 346);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(335, 14);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblScanOptions
            //
            this.lblScanOptions.AllowHotTrack = false;
            this.lblScanOptions.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblScanOptions.AppearanceItemCaption.Options.UseFont = true;
            this.lblScanOptions.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblScanOptions.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblScanOptions.Location = new System.Drawing.Point(0, 0);
            this.lblScanOptions.Name = "lblScanOptions";
            this.lblScanOptions.Size = new System.Drawing.Size(335, 20);
            this.lblScanOptions.Text = TS.Translate("Scan Options");
            this.lblScanOptions.TextSize = new System.Drawing.Size(150, 16);
            // 
            // lblVerificationRequired
            // 
            this.lblVerificationRequired.AllowHotTrack = false;
            this.lblVerificationRequired.Location = new System.Drawing.Point(157, 37);
            this.lblVerificationRequired.Name = "lblVerificationRequired";
            this.lblVerificationRequired.Size = new System.Drawing.Size(178, 17);
            this.lblVerificationRequired.Text = TS.Translate("Verification Required: No");
            this.lblVerificationRequired.TextSize = new System.Drawing.Size(150, 13);
            // 
            // layoutItemFaceImage
            //
            this.layoutItemFaceImage.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemFaceImage.Control = this.pictureEditFaceImage;
            this.layoutItemFaceImage.Location = new System.Drawing.Point(0, 129);
            this.layoutItemFaceImage.Name = "layoutItemFaceImage";
            this.layoutItemFaceImage.Size = new System.Drawing.Size(335, 100);
            this.layoutItemFaceImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemFaceImage.TextVisible = false;
            // 
            // lblScanDetails
            //
            this.lblScanDetails.AllowHotTrack = false;
            this.lblScanDetails.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblScanDetails.AppearanceItemCaption.Options.UseFont = true;
            this.lblScanDetails.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblScanDetails.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblScanDetails.Location = new System.Drawing.Point(0, 247);
            this.lblScanDetails.Name = "lblScanDetails";
            this.lblScanDetails.Size = new System.Drawing.Size(335, 20);
            this.lblScanDetails.Text = TS.Translate("Scan Details");
            this.lblScanDetails.TextSize = new System.Drawing.Size(150, 16);
            // 
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.btnVerifyFace;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 284);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(119, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            //
            this.layoutControlItem2.Control = this.btnDiscardFace;
            this.layoutControlItem2.Location = new System.Drawing.Point(119, 284);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(216, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            //
            this.layoutControlItem3.Control = btnSave;
            this.layoutControlItem3.Location = new System.Drawing.Point(119, 360);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(216, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 360);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(119, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 229);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(335, 18);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblScanQuality
            //
            this.lblScanQuality.AllowHotTrack = false;
            this.lblScanQuality.AutoSizeMode = DevExpress.XtraLayout.SimpleLabelAutoSizeMode.Vertical;
            this.lblScanQuality.Location = new System.Drawing.Point(0, 267);
            this.lblScanQuality.Name = "lblScanQuality";
            this.lblScanQuality.Size = new System.Drawing.Size(335, 17);
            this.lblScanQuality.StartNewLine = true;
            this.lblScanQuality.Text = TS.Translate("Scan Quality: No Face Selected");
            this.lblScanQuality.TextSize = new System.Drawing.Size(150, 13);
            // 
            // layoutItemWarning
            //
            this.layoutItemWarning.Control = this.lblWarning;
            this.layoutItemWarning.Location = new System.Drawing.Point(0, 310);
            this.layoutItemWarning.MinSize = new System.Drawing.Size(4, 17);
            this.layoutItemWarning.Name = "layoutItemWarning";
            this.layoutItemWarning.Size = new System.Drawing.Size(335, 36);
            this.layoutItemWarning.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemWarning.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemWarning.TextVisible = false;
            // 
            // lblFacesEnrolled
            //
            this.lblFacesEnrolled.AllowHotTrack = false;
            this.lblFacesEnrolled.Location = new System.Drawing.Point(0, 20);
            this.lblFacesEnrolled.Name = "lblFacesEnrolled";
            this.lblFacesEnrolled.Size = new System.Drawing.Size(157, 17);
            this.lblFacesEnrolled.Text = TS.Translate("Faces Enrolled: 0");
            this.lblFacesEnrolled.TextSize = new System.Drawing.Size(150, 13);
            // 
            // lblMinimumFaces
            //
            this.lblMinimumFaces.AllowHotTrack = false;
            this.lblMinimumFaces.Location = new System.Drawing.Point(157, 20);
            this.lblMinimumFaces.Name = "lblMinimumFaces";
            this.lblMinimumFaces.Size = new System.Drawing.Size(178, 17);
            this.lblMinimumFaces.Text = TS.Translate("Minimum Faces: 0");
            this.lblMinimumFaces.TextSize = new System.Drawing.Size(150, 13);
            // 
            // lblMinimumScanQuality
            // 
            this.lblMinimumScanQuality.AllowHotTrack = false;
            this.lblMinimumScanQuality.Location = new System.Drawing.Point(0, 37);
            this.lblMinimumScanQuality.Name = "lblMinimumScanQuality";
            this.lblMinimumScanQuality.Size = new System.Drawing.Size(157, 17);
            this.lblMinimumScanQuality.Text = TS.Translate("Minimum Scan Quality: 80");
            this.lblMinimumScanQuality.TextSize = new System.Drawing.Size(150, 13);
            // 
            // cboFaceModel
            //
            this.cboFaceModel.Location = new System.Drawing.Point(167, 59);
            this.cboFaceModel.Margin = new Padding(2);
            this.cboFaceModel.Name = "cboFaceModel";
            this.cboFaceModel.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cboFaceModel.Size = new System.Drawing.Size(169, 20);
            this.cboFaceModel.StyleController = layoutControl1;
            this.cboFaceModel.TabIndex = 5;
            this.cboFaceModel.SelectedIndexChanged += new System.EventHandler(this.cboFaceModel_SelectedIndexChanged);
            // 
            // layoutItemFaceModel
            //
            this.layoutItemFaceModel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemFaceModel.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemFaceModel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemFaceModel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemFaceModel.Control = cboFaceModel;
            this.layoutItemFaceModel.Location = new System.Drawing.Point(0, 54);
            this.layoutItemFaceModel.Name = "layoutItemFaceModel";
            this.layoutItemFaceModel.Size = new System.Drawing.Size(335, 24);
            this.layoutItemFaceModel.Text = TS.Translate("Face Model:");
            this.layoutItemFaceModel.TextSize = new System.Drawing.Size(150, 13);
            //
            // frmEnrolFace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 392);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.SvgImage = ImageResources.Icon_EnrolFace;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnrolFace";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Enrol Face");

            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditFaceImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanFace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerificationRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFaceImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFacesEnrolled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumFaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumScanQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboFaceModel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFaceModel)).EndInit();
            this.ResumeLayout(false);

        }

        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private SimpleButton btnScanFace;
        private LayoutControlItem layoutItemScanFace;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleLabelItem lblScanOptions;
        private SimpleLabelItem lblVerificationRequired;
        private SimpleLabelItem lblScanDetails;
        private ImageComboBoxEditEx cboFaceModel;
        private LayoutControlItem layoutItemFaceModel;
        private PictureEdit pictureEditFaceImage;
        private LayoutControlItem layoutItemFaceImage;
        private SimpleButton btnVerifyFace;
        private LayoutControlItem layoutControlItem1;
        private SimpleButton btnDiscardFace;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private SimpleButton btnSave;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private SimpleLabelItem lblScanQuality;
        private LabelControl lblWarning;
        private LayoutControlItem layoutItemWarning;
        private SimpleLabelItem lblFacesEnrolled;
        private SimpleLabelItem lblMinimumFaces;
        private SimpleLabelItem lblMinimumScanQuality;
    }
}
