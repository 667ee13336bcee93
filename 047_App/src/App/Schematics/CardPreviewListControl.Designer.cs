using DevExpress.XtraEditors;
using IXLAVO.Util;
namespace App.Schematics
{
    partial class CardPreviewListControl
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
            this.m_cardsToPrint = new DevExpress.XtraEditors.ListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveCard = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_cardsToPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cardsToPrint
            // 
            this.m_cardsToPrint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cardsToPrint.Location = new System.Drawing.Point(0, 0);
            this.m_cardsToPrint.Margin = new System.Windows.Forms.Padding(4);
            this.m_cardsToPrint.Name = "m_cardsToPrint";
            this.m_cardsToPrint.Size = new System.Drawing.Size(313, 602);
            this.m_cardsToPrint.TabIndex = 2;
            this.m_cardsToPrint.SelectedValueChanged += new System.EventHandler(this.m_cardsToPrint_SelectedValueChanged);
            this.m_cardsToPrint.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.m_cardsToPrint_DrawItem);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnRemoveCard);
            this.panelControl1.Controls.Add(this.btnMoveDown);
            this.panelControl1.Controls.Add(this.btnMoveUp);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl1.Location = new System.Drawing.Point(313, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(45, 602);
            this.panelControl1.TabIndex = 3;
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            this.btnMoveUp.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnMoveUp.Location = new System.Drawing.Point(9, 240);
            this.btnMoveUp.Margin = new System.Windows.Forms.Padding(4);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(30, 29);
            this.btnMoveUp.TabIndex = 2;
            this.btnMoveUp.Text = TS.Translate("simpleButton1");
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            this.btnMoveDown.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnMoveDown.Location = new System.Drawing.Point(8, 316);
            this.btnMoveDown.Margin = new System.Windows.Forms.Padding(4);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(30, 29);
            this.btnMoveDown.TabIndex = 3;
            this.btnMoveDown.Text = TS.Translate("simpleButton2");
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            //
            // btnRemoveCard
            //
            this.btnRemoveCard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveCard.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnRemoveCard.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemoveCard.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRemoveCard.Location = new System.Drawing.Point(8, 278);
            this.btnRemoveCard.Margin = new System.Windows.Forms.Padding(4);
            this.btnRemoveCard.Name = "btnRemoveCard";
            this.btnRemoveCard.Size = new System.Drawing.Size(30, 29);
            this.btnRemoveCard.TabIndex = 4;
            this.btnRemoveCard.Text = TS.Translate("simpleButton1");
            this.btnRemoveCard.Click += new System.EventHandler(this.btnRemoveCard_Click);
            // 
            // ctlCardPreviewList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cardsToPrint);
            this.Controls.Add(this.panelControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlCardPreviewList";
            this.Size = new System.Drawing.Size(358, 602);
            ((System.ComponentModel.ISupportInitialize)(this.m_cardsToPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ListBoxControl m_cardsToPrint;
        private DevExpress.XtraEditors.PanelControl panelControl1;

        private DevExpress.XtraEditors.SimpleButton btnRemoveCard;

        private DevExpress.XtraEditors.SimpleButton btnMoveDown;

        private DevExpress.XtraEditors.SimpleButton btnMoveUp;


    }
}
