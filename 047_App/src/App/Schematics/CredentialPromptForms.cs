using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>Shows the conditions a user must accept before biometric enrolment; true when accepted.</summary>
    public class ConditionPromptForm : XtraForm
    {
        private ConditionPromptForm(string prompt)
        {
            Text = TS.Translate("Biometric Conditions");
            Size = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            var text = new MemoEdit { Dock = DockStyle.Fill, Text = prompt };
            text.Properties.ReadOnly = true;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new SimpleButton { Text = TS.Translate("Reject"), DialogResult = DialogResult.No });
            buttons.Controls.Add(new SimpleButton { Text = TS.Translate("Accept"), DialogResult = DialogResult.Yes });
            Controls.Add(text);
            Controls.Add(buttons);
        }

        public static bool ShowPrompt(string prompt)
        {
            using (var form = new ConditionPromptForm(prompt))
                return form.ShowDialog() == DialogResult.Yes;
        }
    }

    /// <summary>
    /// Before a mobile credential invitation is sent, shows (and lets the operator fill in) the
    /// user's e-mail address and mobile number custom fields the invitation goes to. A field the
    /// invitation needs must not be left empty. Changed values are saved with the user.
    /// </summary>
    public class SendInviteDialog : XtraForm
    {
        private readonly TextEdit txtEmail = new TextEdit { Dock = DockStyle.Top };
        private readonly TextEdit txtMobile = new TextEdit { Dock = DockStyle.Top };

        private SendInviteDialog(User user, bool sendEmail, CustomFieldDefinition emailField, bool sendSms, CustomFieldDefinition mobileField)
        {
            Text = TS.TranslateFS("Send Invitation to {0}", user.Name);
            Size = new Size(420, 200);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new SimpleButton { Dock = DockStyle.Bottom, Text = TS.Translate("Send") };
            ok.Click += (s, e) =>
            {
                if (sendEmail && string.IsNullOrWhiteSpace(txtEmail.Text) || sendSms && string.IsNullOrWhiteSpace(txtMobile.Text))
                {
                    XtraMessageBox.Show(TS.Translate("Please enter the details the invitation is sent to."), Text);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.Add(ok);
            AddField(user, sendSms, mobileField, txtMobile, TS.Translate("Mobile Number"));
            AddField(user, sendEmail, emailField, txtEmail, TS.Translate("Email Address"));
        }

        private void AddField(User user, bool used, CustomFieldDefinition field, TextEdit edit, string caption)
        {
            if (!used || field == null) return;
            edit.Text = user.CustomFieldAccessor.GetValue(field.KeyIdentifier)?.ToString() ?? "";
            Controls.Add(edit);
            Controls.Add(new LabelControl { Dock = DockStyle.Top, Text = caption });
        }

        public static bool ShowDialog(User user, bool sendEmail, CustomFieldDefinition emailField, bool sendSms, CustomFieldDefinition mobileField)
        {
            using (var form = new SendInviteDialog(user, sendEmail, emailField, sendSms, mobileField))
            {
                if (form.ShowDialog() != DialogResult.OK) return false;
                bool changed = Store(user, sendEmail, emailField, form.txtEmail.Text) | Store(user, sendSms, mobileField, form.txtMobile.Text);
                if (changed)
                    ClientContext.ClientSession.DataServices.SaveEntity(user);
                return true;
            }
        }

        private static bool Store(User user, bool used, CustomFieldDefinition field, string value)
        {
            if (!used || field == null || (user.CustomFieldAccessor.GetValue(field.KeyIdentifier)?.ToString() ?? "") == value) return false;
            user.CustomFieldAccessor.SetValue(field.KeyIdentifier, value);
            return true;
        }
    }
}
