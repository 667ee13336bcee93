/*
 * Shows a dialog that sends one message to a set of users by running a
 * SendCommunicationMessageTaskAction on the server straight away. The caller sets the recipients
 * before the dialog opens; they become the data source of the embedded message control. On load,
 * the sender used last time is read back from the current user's registry. Clicking Send takes the
 * action back from the control, checks it, serializes and runs it, then stores the chosen sender's
 * ID for next time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public class SendMessagesForm : XtraForm
    {
        /// <summary>
        /// Registry value name under which the last sender's Guid is kept as a 16-byte array.
        /// </summary>
        private const string mc_SavedMessageSenderIDRegName = "SavedMessageSenderID";
        SendCommunicationMessageTaskAction m_action;

        private IContainer components;
        private PanelControl m_panelTools;
        private SimpleButton m_btnCancel;
        private SimpleButton m_btnSend;
        private SendCommunicationMessageControl m_ctlSendCommunicationMessage;

        public SendMessagesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Recipients are set before ShowDialog so the control already has its data source when the
        /// dialog appears; the dialog is disposed once it closes.
        /// </summary>
        public static void ShowSendMessages(IEnumerable<DBObject> users)
        {
            using (var dlg = new SendMessagesForm())
            {
                dlg.SetRecipients(users);
                dlg.ShowDialog();
            }
        }

        public void SetRecipients(IEnumerable<DBObject> users)
        {
            // With null or no users, no action is built and the control gets no data source from
            // here.
            if (users == null || users.Count() == 0)
                return;

            // Only the first element's type is checked; a list led by anything other than a User
            // is ignored.
            if (!(users.First() is User))
                return;

            // Each user is wrapped in a UserMessageDestination and upcast so the list fits the
            // base MessageDestination type.
            m_action = new SendCommunicationMessageTaskAction()
            {
                Destinations = users.Cast<User>().Select(p => new UserMessageDestination(p)).Cast<MessageDestination>().ToList(),
                ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GenericContext)
            };
            m_ctlSendCommunicationMessage.DataSource = m_action;
        }

        private void frmSendMessages_Load(object sender, EventArgs e)
        {
            object regValue;
            if (RegistryHelper.TryGetValue(
                Registry.CurrentUser,
                RegistryKeys.mc_RegistryKeyPath,
                mc_SavedMessageSenderIDRegName,
                out regValue))
            {
                byte[] id = regValue as byte[];
                // Values that aren't a 16-byte array are ignored, leaving the control's own sender
                // choice.
                if (id != null && id.Length == 16)
                {
                    Guid defaultSenderId = new Guid(id);

                    var savedSender = ClientContext.ClientSession.DataServices.ListAll<CommunicationService>()
                         .Where(c => c.ID == defaultSenderId)
                         .FirstOrDefault();

                    // The saved sender is restored only if it still exists and its handler is one
                    // of these four types.
                    if (savedSender != null
                        && (savedSender.HandlerType == CommunicationHandlerType.EmailServiceSettings
                        || savedSender.HandlerType == CommunicationHandlerType.TextMessageServiceSettings
                        || savedSender.HandlerType == CommunicationHandlerType.MessageMediaTextMessageServiceSettings
                        || savedSender.HandlerType == CommunicationHandlerType.PagerMessageService
                        ))
                    {
                        m_ctlSendCommunicationMessage.Sender = savedSender;
                    }
                }
            }
        }

        private void m_btnSend_Click(object sender, EventArgs e)
        {
            m_action = m_ctlSendCommunicationMessage.DataSource as SendCommunicationMessageTaskAction;

            // Sending needs every check to pass: a message whose type isn't None, a sender to use,
            // and at least one destination.
            if (m_action != null &&
                m_action.Message != null && m_action.Message.MessageType != CommunicationMessageType.None &&
                m_action.Message.SenderToUse != null &&
                m_action.Destinations.Count > 0)
            {
                ClientContext.ClientSession.Services.UtilityServices.RunTaskActionNow(
                    SerializeHelper.SerializeItem<TaskAction>(m_action),
                    ClientContext.ClientSession.CreateContext());

                MessageBox.Show("Message Sent");

                // The sender ID is saved only after the run call returns, as 16 bytes to match the
                // check in Load.
                byte[] guidValue = m_ctlSendCommunicationMessage.Sender.ID.ToByteArray();

                RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.mc_RegistryKeyPath, mc_SavedMessageSenderIDRegName, guidValue);
                return;
            }

            MessageBox.Show("Fail: Invalid Message");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Send is the AcceptButton but sets no DialogResult, so the dialog stays open after a
        /// send; Cancel closes it through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelTools = new PanelControl();
            this.m_btnCancel = new SimpleButton();
            this.m_btnSend = new SimpleButton();
            this.m_ctlSendCommunicationMessage = new SendCommunicationMessageControl();
            ((ISupportInitialize)this.m_panelTools).BeginInit();
            this.m_panelTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTools
            // 
            this.m_panelTools.Controls.Add(this.m_btnCancel);
            this.m_panelTools.Controls.Add(this.m_btnSend);
            this.m_panelTools.Dock = DockStyle.Bottom;
            this.m_panelTools.Location = new Point(0, 500);
            this.m_panelTools.Margin = new Padding(3, 4, 3, 4);
            this.m_panelTools.Name = "m_panelTools";
            this.m_panelTools.Size = new Size(728, 44);
            this.m_panelTools.TabIndex = 1;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(626, 7);
            this.m_btnCancel.Margin = new Padding(3, 4, 3, 4);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(87, 28);
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = TS.Translate("Cancel");
            // 
            // m_btnSend
            // 
            this.m_btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnSend.Location = new Point(447, 7);
            this.m_btnSend.Margin = new Padding(3, 4, 3, 4);
            this.m_btnSend.Name = "m_btnSend";
            this.m_btnSend.Size = new Size(87, 28);
            this.m_btnSend.TabIndex = 0;
            this.m_btnSend.Text = TS.Translate("Send");
            this.m_btnSend.Click += new EventHandler(this.m_btnSend_Click);
            // 
            // m_ctlSendCommunicationMessage
            // 
            this.m_ctlSendCommunicationMessage.Dock = DockStyle.Fill;
            this.m_ctlSendCommunicationMessage.Location = new Point(0, 0);
            this.m_ctlSendCommunicationMessage.Margin = new Padding(3, 4, 3, 4);
            this.m_ctlSendCommunicationMessage.Name = "m_ctlSendCommunicationMessage";
            this.m_ctlSendCommunicationMessage.Size = new Size(728, 500);
            this.m_ctlSendCommunicationMessage.TabIndex = 2;
            // 
            // SendMessagesForm
            // 
            this.AcceptButton = this.m_btnSend;
            this.AutoScaleDimensions = new SizeF(7f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(728, 544);
            this.Controls.Add(this.m_ctlSendCommunicationMessage);
            this.Controls.Add(this.m_panelTools);
            this.IconOptions.SvgImage = ImageResources.DBEdit_CommunicationMessage;
            this.Load += new EventHandler(this.frmSendMessages_Load);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "frmSendMessages";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Send Messages");
            ((ISupportInitialize)this.m_panelTools).EndInit();
            this.m_panelTools.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
