/*
 * A text-entry form: OK stays disabled until the first edit, and callers read the upper-cased,
 * multi-line text through Items after OK sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Singletons
{
    public class SearchDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Button bOk;
        private Label label1;
        private LabelControl labelControl1;
        private TextBox txtPassword;
        private Button bCancel;

        public SearchDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            bOk = new Button();
            labelControl1 = new LabelControl();
            label1 = new Label();
            txtPassword = new TextBox();
            bCancel = new Button();
            SuspendLayout();
            // 
            // bOk
            // 
            bOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOk.Enabled = false;
            bOk.Location = new System.Drawing.Point(537, 165);
            bOk.Margin = new Padding(4);
            bOk.Name = "bOk";
            bOk.Size = new System.Drawing.Size(100, 28);
            bOk.TabIndex = 1;
            bOk.Text = "OK";
            bOk.Click += bApply_Click;
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(119, 27);
            labelControl1.Margin = new Padding(4);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(212, 16);
            labelControl1.TabIndex = 4;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(16, 27);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(85, 79);
            label1.TabIndex = 3;
            // 
            // txtPassword
            // 
            txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtPassword.CharacterCasing = CharacterCasing.Upper;
            txtPassword.Location = new System.Drawing.Point(119, 50);
            txtPassword.Margin = new Padding(4);
            txtPassword.Multiline = true;
            txtPassword.Name = "txtPassword";
            txtPassword.ScrollBars = ScrollBars.Both;
            txtPassword.Size = new System.Drawing.Size(626, 107);
            txtPassword.TabIndex = 5;
            txtPassword.WordWrap = false;
            txtPassword.TextChanged += txtPassword_TextChanged;
            // 
            // bCancel
            // 
            bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bCancel.Location = new System.Drawing.Point(645, 165);
            bCancel.Margin = new Padding(4);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(100, 28);
            bCancel.TabIndex = 2;
            bCancel.Text = "Cancel";
            bCancel.Click += bCancel_Click;
            // 
            // cEnterPassword
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(761, 205);
            ControlBox = false;
            Controls.Add(txtPassword);
            Controls.Add(labelControl1);
            Controls.Add(label1);
            Controls.Add(bCancel);
            Controls.Add(bOk);
            Margin = new Padding(4);
            Name = "cEnterPassword";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Enter password";
            ResumeLayout(false);
            PerformLayout();
        }

        private void bApply_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Yields the whole text box contents as one string.
        /// </summary>
        public IEnumerable<string> Items
        {
            get
            {
                yield return txtPassword.Text;
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            // Runs on each edit, so OK stays disabled until the text changes at least once.
            bOk.Enabled = Items.Any();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Leaves DialogResult unset, so a modal ShowDialog caller receives Cancel.
            Close();
        }
    }
}
