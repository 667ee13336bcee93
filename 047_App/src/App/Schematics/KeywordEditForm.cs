/*
 * Opens a non-modal window holding a docked keyword collection editor for one label keyword,
 * titled with that keyword's name. The static entry point skips null, builds the form, makes the
 * main form its owner and shows it.
 */
namespace App.Schematics
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using IXLAVO.Integriti.DbObjects;

    /// <summary>
    /// Form to edit a single label keyword
    /// </summary>
    public class KeywordEditForm : XtraForm
    {
        private IContainer components = null;
        private KeywordCollectionEdit ctlKeywordCollectionEdit1;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="keyword">The keyword</param>
        public KeywordEditForm(LabelKeyword keyword)
        {
            // InitializeComponent creates the editor and sets its Keyword to null, so the keyword
            // must be assigned after this call or it would be overwritten or hit an unset field.
            this.InitializeComponent();
            this.Text = IXLAVO.Util.TS.TranslateFS("Editing Keyword: {0}", keyword.Name);
            this.ctlKeywordCollectionEdit1.Keyword = keyword;
        }

        /// <summary>
        /// Open a form editing the keyword
        /// </summary>
        /// <param name="keyword">Keyword to edit</param>
        public static void ShowKeywordEditor(LabelKeyword keyword)
        {
            // The constructor reads keyword.Name, so a null keyword opens nothing.
            if (keyword == null)
            {
                return;
            }

            // Show returns at once without waiting for the window to close.
            new KeywordEditForm(keyword)
            {
                Owner = ClientMetadataHolder.Instance.MainForm,
            }.Show();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">Boolean flag to dispose</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it stays null unless set elsewhere.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialise and layout the form
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlKeywordCollectionEdit1 = new KeywordCollectionEdit();
            this.SuspendLayout();

            // ctlKeywordCollectionEdit1
            this.ctlKeywordCollectionEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlKeywordCollectionEdit1.Keyword = null;
            this.ctlKeywordCollectionEdit1.Location = new System.Drawing.Point(0, 0);
            this.ctlKeywordCollectionEdit1.Name = "ctlKeywordCollectionEdit1";
            this.ctlKeywordCollectionEdit1.Size = new System.Drawing.Size(847, 470);
            this.ctlKeywordCollectionEdit1.TabIndex = 0;

            // frmEditKeywordCollection
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(847, 470);
            this.Controls.Add(this.ctlKeywordCollectionEdit1);
            this.Name = "frmEditKeywordCollection";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
