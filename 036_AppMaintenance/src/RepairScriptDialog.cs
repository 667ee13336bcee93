/*
 * Shows a warning dialog with an icon, translated warning text, Proceed and Cancel buttons, and an
 * optional read-only view of a script. The caller sets RepairScript before showing the form and
 * reads UserWantsToProceed after it closes. Only the Proceed handler sets the flag to true; Cancel
 * has no handler, so the flag keeps the false value set in the constructor. Ticking the checkbox
 * copies RepairScript into the hidden text box and enlarges the form so the script can be seen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Util;

namespace App.Maintenance
{
    public sealed class RepairScriptDialog : Form
    {
        #region Class Fields

        /// <summary>
        /// Storage for the Repair Script.
        /// </summary>
        private string repairScript;

        /// <summary>
        /// Storage for the UserWantsToProceed Flag.
        /// </summary>
        private bool userWantsToProceed;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TextBox repairLogTextBox;
        private Button proceedButton;
        private Button cancelButton;
        private Label label1;
        private Label label2;
        private Label label3;
        private CheckBox showScriptCheckBox;

        #endregion



        /// <summary>
        /// Default Constructor.
        /// </summary>
        public RepairScriptDialog()
        {
            // Set Defaults.
            this.userWantsToProceed = false;

            // Init Form Controls.
            this.InitializeComponent();
        }



        #region User Events

        /// <summary>
        /// This delegate is called when the User clicks the "Show Repair Script" checkbox.
        /// </summary>
        /// <param name="sender">Source object of event.</param>
        /// <param name="e">Event Arguments</param>
        private void ShowScriptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the checkbox makes the reveal one-way, so this handler runs at most once
            // per dialog. The script is read at that moment, so a RepairScript set after the click
            // is never shown.
            this.showScriptCheckBox.Enabled = false;
            this.repairLogTextBox.Text    = this.RepairScript;
            this.repairLogTextBox.Visible = true;

            // The text box starts at height 0 and is anchored on all four sides, so it only gains
            // room when the form grows. A form smaller than 450 is raised to 450, and a taller
            // form is left as it is.
            if (this.Height < 450)
            {
                this.Height = 450;
            }
        }



        /// <summary>
        /// This delegate is called when the User clicks the "Proceed With Patch" button.
        /// </summary>
        /// <param name="sender">Source object of event.</param>
        /// <param name="e">Event Arguments</param>
        private void ProceedButton_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult.OK, so ShowDialog returns OK as well, and the flag
            // gives callers the same answer without checking that result.
            this.UserWantsToProceed = true;
            this.Close();
        }

        #endregion



        #region Properties

        /// <summary>
        /// Gets/Sets the Repair Script whose Repair Log is displayed by this form.
        /// </summary>
        public string RepairScript
        {
            get { return this.repairScript;  }
            set { this.repairScript = value; }
        }



        /// <summary>
        /// Gets/Sets the flag which indicated if the user wants to proceed with the Patch install.
        /// </summary>
        public bool UserWantsToProceed
        {
            get { return this.userWantsToProceed;  }
            set { this.userWantsToProceed = value; }
        }

        #endregion



        #region Internal Auto Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose and not from the finalizer
            // path.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.repairLogTextBox = new TextBox();
            this.proceedButton = new Button();
            this.cancelButton = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.showScriptCheckBox = new CheckBox();
            this.SuspendLayout();

            //
            // repairLogTextBox (Repair Log)
            // 
            this.repairLogTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.repairLogTextBox.Location = new Point(12, 140);
            this.repairLogTextBox.Multiline = true;
            this.repairLogTextBox.Name = "c76f9c43b8c7598e40a2fd0eadfeb215f";
            this.repairLogTextBox.ReadOnly = true;
            this.repairLogTextBox.ScrollBars = ScrollBars.Both;
            this.repairLogTextBox.Size = new Size(541, 0);
            this.repairLogTextBox.TabIndex = 0;
            this.repairLogTextBox.Visible = false;
            this.repairLogTextBox.WordWrap = false;

            // 
            // proceedButton (Proceed Button)
            // 
            this.proceedButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.proceedButton.DialogResult = DialogResult.OK;
            this.proceedButton.Location = new Point(429, 91);
            this.proceedButton.Name = "c0e65485d5ad77b92e93e07f1a1420765";
            this.proceedButton.Size = new Size(124, 32);
            this.proceedButton.TabIndex = 1;
            this.proceedButton.Text = TS.Translate("Proceed With Patch Installation");
            this.proceedButton.UseVisualStyleBackColor = true;
            this.proceedButton.Click += new EventHandler(this.ProceedButton_Click);

            // 
            // cancelButton (Cancel Button)
            // 
            this.cancelButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(299, 91);
            this.cancelButton.Name = "c07297392ad60bb365961710b3f968d96";
            this.cancelButton.Size = new Size(124, 32);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = TS.Translate("Cancel");
            this.cancelButton.UseVisualStyleBackColor = true;

            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.label1.Location = new Point(90, 21);
            this.label1.Name = "c2441157173c9366fb1383fa76693348b";
            this.label1.Size = new Size(463, 29);
            this.label1.TabIndex = 3;
            this.label1.Text = TS.Translate("You have selected to install a Pater Script that does not align with the current DB" +
        " version. As a result of this bit of fun, we need some information from you bef" +
        "ore you may proceed.");

            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new Point(90, 50);
            this.label2.Name = "c04b78c025dc55bd9898f19b77b669879";
            this.label2.Size = new Size(241, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = TS.Translate("Patching in the wrong version may void your IS DBEdit maintenance agreement");

            // 
            // label3
            // 
            this.label3.Image = global::App.Maintenance.WarningResources.DBEdit_Config_Warning_48x48;
            this.label3.Location = new Point(12, 9);
            this.label3.Name = "ccab5ae8436b25cbe0a4ffabbea6d1555";
            this.label3.Size = new Size(72, 69);
            this.label3.TabIndex = 5;

            // 
            // showScriptCheckBox
            // 
            this.showScriptCheckBox.AutoSize = true;
            this.showScriptCheckBox.Location = new Point(15, 100);
            this.showScriptCheckBox.Name = "cadd9be031e561e8acc8ee3772a52d408";
            this.showScriptCheckBox.Size = new Size(83, 17);
            this.showScriptCheckBox.TabIndex = 6;
            this.showScriptCheckBox.Text = TS.Translate("Show Script +");
            this.showScriptCheckBox.UseVisualStyleBackColor = true;
            this.showScriptCheckBox.CheckedChanged += new EventHandler(this.ShowScriptCheckBox_CheckedChanged);

            // 
            // PasswordWarningForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(565, 137);
            this.Controls.Add(this.showScriptCheckBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.proceedButton);
            this.Controls.Add(this.repairLogTextBox);
            this.Name = "PasswordWarningForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Patching DBEdit Configuration Database.");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
