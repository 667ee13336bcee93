/*
 * A dialog for editing a code snippet's source, usings and referenced assemblies, test-compiling
 * it and returning the edits. The constructor copies the snippet into the public properties, Load
 * copies those properties into the editors, and OK copies the editor contents back and closes with
 * DialogResult.OK. Validate builds or decrypts the source and shows compiler output in txtErrors.
 * Double-clicking an error line there selects the matching line in the source editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Services;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    public class CodeSnippetEditorForm : XtraForm
    {
        /// <summary>
        /// Set only by btnOK_Click. The constructor sends the snippet's mode straight to the combo,
        /// so this property holds its default value until OK is pressed.
        /// </summary>
        public CustomEnhancementLicenseType EncryptionMode { get; set; }
        public string SourceCode { get; set; }
        public string Usings { get; set; }
        public string ReferencedAssemblies { get; set; }
        public string NamespaceDec { get; set; }

        public CodeSnippetEditorForm(ICustomEnhancementCodeProvider snippet)
        {
            SourceCode = snippet.SrcCode;
            Usings = snippet.Usings;
            ReferencedAssemblies = snippet.ReferencedAssemblies;
            NamespaceDec = snippet.CodeNameSpace;

            // Must run before the lines below, which use the controls it creates.
            InitializeComponent();

            ActionHelpers.PopulateEnumItems(cboEncMode, typeof(CustomEnhancementLicenseType));

            txtSrcCode.ReplaceService<ISyntaxHighlightService>(new SyntaxHighlighter(txtSrcCode));
            // GetService runs before ReplaceService, so the new handler wraps the editor's
            // existing keyboard handler.
            txtSrcCode.ReplaceService<IKeyboardHandlerService>(new EditorKeyboardHandler(txtSrcCode.GetService<IKeyboardHandlerService>(),txtSrcCode));

            // Assumes the combo's item index equals the enum's integer value. The same cast is
            // used in btnValidate_Click and btnOK_Click.
            cboEncMode.SelectedIndex = (int)snippet.EncryptionMode;
            btnToggleEncryption.Visible = false;
        }

        private string CodeText
        {
            get { return txtSrcCode.Text; }
            set { txtSrcCode.Text = value; }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            txtErrors.Text = "Compiling...";
            // Repaints so "Compiling..." shows before the compile blocks the UI thread.
            Refresh();
            string srcToCompile;
            EasyCrypto crypto = new IXLAVO.Util.EasyCrypto();
            // The two encrypted modes decrypt the editor text and compile it without txtUsings.
            // None wraps the plain text with the usings and the namespace.
            switch ((CustomEnhancementLicenseType)cboEncMode.SelectedIndex)
            {
                case CustomEnhancementLicenseType.Default:
                    crypto.TryDecrypt(CodeText, out srcToCompile, "SNIPPET_KEY_PLACEHOLDER");
                    break;
                case CustomEnhancementLicenseType.WithProductKey:
                    crypto.TryDecrypt(CodeText, out srcToCompile, LicenseKeys.ProductKey);
                    break;
                case CustomEnhancementLicenseType.None:
                    srcToCompile = CustomCodeManager.ConstructSource(txtUsings.Text, NamespaceDec, CodeText);
                    break;
                default:
                    throw new NotSupportedException();
            }
            string errs;
            if(CustomCodeManager.TestCompile(new IXLAVO.CompilerServices.CallPointRequest("Test Compile", srcToCompile, txtReferences.Text), out errs))
            {
                txtErrors.Text = TS.Translate("OK");
            }
            else
                txtErrors.Text = errs;
        }

        private void btnToggleEncryption_Click(object sender, EventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            // NamespaceDec is not written back, so it keeps the snippet's value.
            SourceCode = CodeText;
            Usings = txtUsings.Text;
            ReferencedAssemblies = txtReferences.Text;
            EncryptionMode = (CustomEnhancementLicenseType)cboEncMode.SelectedIndex;
            Close();
        }

        private void frmEditCodeSnippet_Load(object sender, EventArgs e)
        {
            // Runs at Load rather than in the constructor, so a caller can change the properties
            // before showing the form.
            CodeText = SourceCode;
            txtUsings.Text = Usings;
            txtReferences.Text = ReferencedAssemblies;
        }

        private void txtErrors_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                string line = txtErrors.Lines[txtErrors.MaskBox.GetLineFromCharIndex(txtErrors.MaskBox.MaskBoxSelectionStart)];
                int uphere = line.IndexOf(" : Line ");
                if (uphere > 0)
                {
                    int plineno = int.Parse(line.Substring(uphere + 8, line.IndexOf(":", uphere + 7) - uphere - 8));
                    // Removes the usings lines plus one more line. With 3 usings lines, 15 becomes
                    // 11, a line in the editor text.
                    plineno -= 1 + txtUsings.Lines.Count();
                    string src = CodeText;
                    int l1 = 0;
                    int l2 = 0;
                    // When n reaches plineno-1, l1 marks the start of line plineno. The loop stops
                    // once the newline ending that line has been passed.
                    for (int n = 0; l2 < src.Length && n < plineno; l2++)
                    {
                        if (src[l2] == '\n')
                        {
                            n++;
                            if (n == plineno - 1)
                                l1 = l2 + 1;
                        }
                    }
                    // Steps back over the CR and LF. If the line is shorter, or plineno is 0 or
                    // less, the selection is forced to 2 characters.
                    l2 -= 2;
                    if (l2 <= l1 + 1)
                        l2 = l1 + 2;

                    // Subtracts one per earlier line, because the document counts each line break
                    // as one position while the string holds two characters.
                    txtSrcCode.Document.Selection = txtSrcCode.Document.CreateRange((l1 - (plineno - 1)), l2 - l1);

                    txtSrcCode.ScrollToCaret(.5f);
                }
            }
            catch (Exception)
            {

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            splitSource_Other = new DevExpress.XtraEditors.SplitContainerControl();
            txtSrcCode = new DevExpress.XtraRichEdit.RichEditControl();
            txtCode = new DevExpress.XtraEditors.MemoEdit();
            splitUsings_Refs = new DevExpress.XtraEditors.SplitContainerControl();
            txtUsings = new DevExpress.XtraEditors.MemoEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            txtReferences = new DevExpress.XtraEditors.MemoEdit();
            lblReferences = new DevExpress.XtraEditors.LabelControl();
            cboEncMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            btnToggleEncryption = new DevExpress.XtraEditors.SimpleButton();
            btnValidate = new DevExpress.XtraEditors.SimpleButton();
            txtErrors = new DevExpress.XtraEditors.MemoEdit();

            ((System.ComponentModel.ISupportInitialize)(splitSource_Other)).BeginInit();
            splitSource_Other.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitUsings_Refs)).BeginInit();
            splitUsings_Refs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtUsings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtReferences.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cboEncMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtErrors.Properties)).BeginInit();
            SuspendLayout();
            // 
            // splitSource_Other
            // 
            splitSource_Other.Dock = System.Windows.Forms.DockStyle.Fill;
            splitSource_Other.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            splitSource_Other.Horizontal = false;
            splitSource_Other.Location = new System.Drawing.Point(0, 0);
            splitSource_Other.Margin = new System.Windows.Forms.Padding(4);
            splitSource_Other.Name = "splitSource_Other";
            // 
            // splitSource_Other.Panel1
            // 
            splitSource_Other.Panel1.Controls.Add(txtSrcCode);
            splitSource_Other.Panel1.Controls.Add(txtCode);
            splitSource_Other.Panel1.Text = TS.Translate("Panel1");
            // 
            // splitSource_Other.Panel2
            // 
            splitSource_Other.Panel2.Controls.Add(splitUsings_Refs);
            splitSource_Other.Panel2.Controls.Add(cboEncMode);
            splitSource_Other.Panel2.Controls.Add(btnOK);
            splitSource_Other.Panel2.Controls.Add(btnToggleEncryption);
            splitSource_Other.Panel2.Controls.Add(btnValidate);
            splitSource_Other.Panel2.Controls.Add(txtErrors);
            splitSource_Other.Panel2.Text = TS.Translate("Panel2");
            splitSource_Other.Size = new System.Drawing.Size(1300, 833);
            splitSource_Other.SplitterPosition = 296;
            splitSource_Other.TabIndex = 1;
            splitSource_Other.Text = TS.Translate("splitSource_Other");
            // 
            // txtSrcCode
            // 
            txtSrcCode.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            txtSrcCode.Appearance.Text.Font = new System.Drawing.Font("Courier New", 8.25F);
            txtSrcCode.Appearance.Text.Options.UseFont = true;
            txtSrcCode.Appearance.Text.Options.UseTextOptions = true;
            txtSrcCode.Appearance.Text.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            txtSrcCode.Dock = System.Windows.Forms.DockStyle.Fill;
            txtSrcCode.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            txtSrcCode.Location = new System.Drawing.Point(0, 0);
            txtSrcCode.Margin = new System.Windows.Forms.Padding(4);
            txtSrcCode.Name = "txtSrcCode";
            txtSrcCode.Options.AutoCorrect.ReplaceTextAsYouType = false;
            txtSrcCode.Options.Behavior.CreateNew = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtSrcCode.Options.Behavior.Save = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtSrcCode.Options.Behavior.SaveAs = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtSrcCode.Options.Behavior.TabMarker = "    ";
            txtSrcCode.Options.Behavior.Zooming = DevExpress.XtraRichEdit.DocumentCapability.Enabled;
            txtSrcCode.Options.DocumentCapabilities.InlinePictures = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtSrcCode.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            txtSrcCode.Options.Layout.DraftView.AllowTablesToExtendIntoMargins = false;
            txtSrcCode.Options.Layout.SimpleView.AllowTablesToExtendIntoMargins = false;
            txtSrcCode.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            txtSrcCode.Size = new System.Drawing.Size(1300, 522);
            txtSrcCode.TabIndex = 6;
            txtSrcCode.Views.DraftView.AllowDisplayLineNumbers = true;
            txtSrcCode.Views.SimpleView.AdjustColorsToSkins = true;
            txtSrcCode.Views.SimpleView.AllowDisplayLineNumbers = true;
            txtSrcCode.Views.SimpleView.WordWrap = true;
            // 
            // txtCode
            // 
            txtCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtCode.Location = new System.Drawing.Point(15, 17);
            txtCode.Margin = new System.Windows.Forms.Padding(4);
            txtCode.Name = "txtCode";
            txtCode.Properties.AcceptsTab = true;
            txtCode.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtCode.Properties.Appearance.Options.UseFont = true;
            txtCode.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txtCode.Size = new System.Drawing.Size(408, 320);
            txtCode.TabIndex = 5;
            txtCode.Visible = false;
            // 
            // splitUsings_Refs
            // 
            splitUsings_Refs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            splitUsings_Refs.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            splitUsings_Refs.Location = new System.Drawing.Point(15, 2);
            splitUsings_Refs.Margin = new System.Windows.Forms.Padding(4);
            splitUsings_Refs.Name = "splitUsings_Refs";
            // 
            // splitUsings_Refs.Panel1
            // 
            splitUsings_Refs.Panel1.Controls.Add(txtUsings);
            splitUsings_Refs.Panel1.Controls.Add(labelControl3);
            splitUsings_Refs.Panel1.Text = TS.Translate("Panel1");
            // 
            // splitUsings_Refs.Panel2
            // 
            splitUsings_Refs.Panel2.Controls.Add(txtReferences);
            splitUsings_Refs.Panel2.Controls.Add(lblReferences);
            splitUsings_Refs.Panel2.Text = TS.Translate("Panel2");
            splitUsings_Refs.Size = new System.Drawing.Size(1275, 125);
            splitUsings_Refs.SplitterPosition = 634;
            splitUsings_Refs.TabIndex = 11;
            splitUsings_Refs.Text = TS.Translate("splitUsings_Refs");
            // 
            // txtUsings
            // 
            txtUsings.Dock = System.Windows.Forms.DockStyle.Fill;
            txtUsings.Location = new System.Drawing.Point(0, 19);
            txtUsings.Margin = new System.Windows.Forms.Padding(4);
            txtUsings.Name = "txtUsings";
            txtUsings.Properties.AcceptsTab = true;
            txtUsings.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtUsings.Properties.Appearance.Options.UseFont = true;
            txtUsings.Size = new System.Drawing.Size(634, 106);
            txtUsings.TabIndex = 5;
            // 
            // labelControl3
            // 
            labelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            labelControl3.Location = new System.Drawing.Point(0, 0);
            labelControl3.Margin = new System.Windows.Forms.Padding(4);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(47, 19);
            labelControl3.TabIndex = 0;
            labelControl3.Text = TS.Translate("Usings");
            // 
            // txtReferences
            // 
            txtReferences.Dock = System.Windows.Forms.DockStyle.Fill;
            txtReferences.Location = new System.Drawing.Point(0, 19);
            txtReferences.Margin = new System.Windows.Forms.Padding(4);
            txtReferences.Name = "txtReferences";
            txtReferences.Properties.AcceptsTab = true;
            txtReferences.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtReferences.Properties.Appearance.Options.UseFont = true;
            txtReferences.Size = new System.Drawing.Size(626, 106);
            txtReferences.TabIndex = 6;
            // 
            // lblReferences
            // 
            lblReferences.Dock = System.Windows.Forms.DockStyle.Top;
            lblReferences.Location = new System.Drawing.Point(0, 0);
            lblReferences.Margin = new System.Windows.Forms.Padding(4);
            lblReferences.Name = "lblReferences";
            lblReferences.Size = new System.Drawing.Size(76, 19);
            lblReferences.TabIndex = 1;
            lblReferences.Text = TS.Translate("References");
            // 
            // cboEncMode
            // 
            cboEncMode.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cboEncMode.Location = new System.Drawing.Point(1111, 175);
            cboEncMode.Margin = new System.Windows.Forms.Padding(4);
            cboEncMode.Name = "cboEncMode";
            cboEncMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cboEncMode.Size = new System.Drawing.Size(171, 28);
            cboEncMode.TabIndex = 10;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(1111, 251);
            btnOK.Margin = new System.Windows.Forms.Padding(4);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(178, 34);
            btnOK.TabIndex = 9;
            btnOK.Text = TS.Translate("OK");
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnToggleEncryption
            // 
            btnToggleEncryption.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnToggleEncryption.Location = new System.Drawing.Point(1111, 208);
            btnToggleEncryption.Margin = new System.Windows.Forms.Padding(4);
            btnToggleEncryption.Name = "btnToggleEncryption";
            btnToggleEncryption.Size = new System.Drawing.Size(178, 34);
            btnToggleEncryption.TabIndex = 8;
            btnToggleEncryption.Text = TS.Translate("Toggle Encryption");
            btnToggleEncryption.Click += new System.EventHandler(btnToggleEncryption_Click);
            // 
            // btnValidate
            // 
            btnValidate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnValidate.Location = new System.Drawing.Point(1111, 135);
            btnValidate.Margin = new System.Windows.Forms.Padding(4);
            btnValidate.Name = "btnValidate";
            btnValidate.Size = new System.Drawing.Size(178, 34);
            btnValidate.TabIndex = 7;
            btnValidate.Text = TS.Translate("Validate");
            btnValidate.Click += new System.EventHandler(btnValidate_Click);
            // 
            // txtErrors
            // 
            txtErrors.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtErrors.Location = new System.Drawing.Point(15, 134);
            txtErrors.Margin = new System.Windows.Forms.Padding(4);
            txtErrors.Name = "txtErrors";
            txtErrors.Properties.AcceptsTab = true;
            txtErrors.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtErrors.Properties.Appearance.Options.UseFont = true;
            txtErrors.Properties.ReadOnly = true;
            txtErrors.Size = new System.Drawing.Size(1087, 150);
            txtErrors.TabIndex = 6;
            txtErrors.DoubleClick += new System.EventHandler(txtErrors_DoubleClick);
            // 
            // frmEditCodeSnippet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1300, 833);
            Controls.Add(splitSource_Other);
            Margin = new System.Windows.Forms.Padding(4);
            Name = "frmEditCodeSnippet";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = TS.Translate("Edit Code");
            Load += new System.EventHandler(frmEditCodeSnippet_Load);
            ((System.ComponentModel.ISupportInitialize)(splitSource_Other)).EndInit();
            splitSource_Other.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(txtCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitUsings_Refs)).EndInit();
            splitUsings_Refs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(txtUsings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtReferences.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cboEncMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtErrors.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private SplitContainerControl splitSource_Other;
        private MemoEdit txtCode;
            private SimpleButton btnOK;
            private SimpleButton btnToggleEncryption;
            private SimpleButton btnValidate;
            private MemoEdit txtErrors;
            private LabelControl lblReferences;
        private MemoEdit txtReferences;
        private LabelControl labelControl3;
            private MemoEdit txtUsings;
            private RichEditControl txtSrcCode;
            private ImageComboBoxEdit cboEncMode;
            private SplitContainerControl splitUsings_Refs;
    }
}
