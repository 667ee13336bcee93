/*
 * Sends queued communication messages as SMTP email on top of ThreadedMessageService.
 * IsStartAllowed rejects a sender address or host that fails validation. Start then builds a new
 * SmtpClient from EmailSettings. ProcessMessage takes one message from the shared queue, turns it
 * into a MailMessage and sends it. It reports Processing first, then Sent or Failed, through
 * status events, the log and a recorded transition. Reset disposes the client and drops it before
 * handing off to the base reset.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;

namespace Singletons
{
    public sealed class SmtpEmailService : ThreadedMessageService
    {
        /// <summary>
        /// Casts with "as", so this is null when settings holds some other settings type, and every
        /// member that reads it would then throw.
        /// </summary>
        public IXLAVO.Integriti.Common.Communication.EmailServiceSettings EmailSettings { get { return settings as IXLAVO.Integriti.Common.Communication.EmailServiceSettings; } }
        SmtpClient m_smtpClient = null;

        protected override void ProcessMessage()
        {
            IXLAVO.Integriti.DbObjects.CommunicationMessage CurrentMessage;
            // The queue is shared state, so the dequeue is done under a lock on the same queue
            // object.
            lock (messageQueue)
                CurrentMessage = messageQueue.Dequeue();
            this.OnStatusChanged(new MessageStatusEventArgs(CurrentMessage.ID, CommunicationMessageStatus.Processing, "Starting message parsing"));
            try
            {
                // A message that is not an EmailCommunicationMessage makes this cast throw, and
                // the catch below then reports that message as Failed.
                MailMessage m = GetMailMessage((EmailCommunicationMessage)CurrentMessage);

                // Disposing the MailMessage also disposes its attachments, so the memory streams
                // and file handles opened in GetMailMessage are released here.
                using (m)
                {
                    this.m_smtpClient.Send(m);
                    this.OnStatusChanged(new MessageStatusEventArgs(CurrentMessage.ID, CommunicationMessageStatus.Sent, "Processed by Communication Module."));
                    // The attachment sizes are summed from their content streams inside the using
                    // block, before disposal.
                    Log.Write(LogLevel.LOGLEVEL_INFO, "Email sent to {0}: {1}, {2} attachment(s), {3}", new object[] { CurrentMessage.Destination, m.Subject, m.Attachments.Count, IXLAVO.Util.Misc.SmartFormatBytes((ulong)m.Attachments.Sum(a => a.ContentStream.Length)) });
                    this.RecordTransition(string.Format("Email sent to {0}", new object[] { CurrentMessage.Destination }), ReviewBase.Transitions.MessagingInformation, ReviewBase.Levels.High);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or sending is logged and reported as Failed with the
                // exception text, and this method does not put the message back on the queue.
                Log.WriteException(LogLevel.LOGLEVEL_ERROR, ex, "Exception while sending Email");
                this.OnStatusChanged(new MessageStatusEventArgs(CurrentMessage.ID, CommunicationMessageStatus.Failed, ex.Message));
                this.RecordTransition(string.Format("Email:{0} Error{1}", new object[] { CurrentMessage.Destination, ex.Message }), ReviewBase.Transitions.MessagingInformation, ReviewBase.Levels.High);
            }
        }
        public override CommonMessageServiceSettings GetSettings()
        {
            return EmailSettings.CommonMessageSettings;
        }
        public override void Start(CommunicationServiceSettings settings, DatabaseManager databaseManager)
        {
            // EmailSettings is read only after base.Start has run.
            base.Start(settings, databaseManager);
            try
            {
                // A client left over from an earlier Start is disposed before it is replaced, and
                // any error from that disposal is ignored.
                SmtpClient temp = m_smtpClient;
                temp?.Dispose();
            }
            catch (Exception)
            {
            }
            m_smtpClient = new SmtpClient(EmailSettings.Host, EmailSettings.PortNumber);
            // Credentials are set only when login is required, otherwise the client keeps its
            // default credential settings.
            if (EmailSettings.RequireLogin)
            {
                m_smtpClient.UseDefaultCredentials = false;
                m_smtpClient.Credentials = new NetworkCredential(EmailSettings.Username, EmailSettings.Password);
            }
            m_smtpClient.EnableSsl = EmailSettings.UseSSL;
        }
        protected override bool IsStartAllowed()
        {
            if (!IXLAVO.Util.Misc.IsValidEmail(EmailSettings.From))
            {
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, "Enable the Email service to start sending emails."), true);
                return false;
            }
            else if (!IXLAVO.Util.Misc.IsValidInternetAddress(EmailSettings.Host))
            {
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, "The settings are invalid."), true);
                return false;
            }
            return true;
        }
        public override void Reset()
        {
            // When currentState2 is 0, Reset does nothing, including skipping base.Reset.
            if (currentState2 != 0)
            {
                try
                {
                    SmtpClient temp = m_smtpClient;
                    temp?.Dispose();
                    this.m_smtpClient = null;
                    base.Reset();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.LOGLEVEL_ERROR, ex, "Exception while attempting to dispose of backup service.");
                }
            }
        }

        private MailMessage GetMailMessage(EmailCommunicationMessage currentMessage)
        {
            MailMessage m = new MailMessage();

            m.To.Add(new MailAddress(currentMessage.Destination));
            m.From = new MailAddress(EmailSettings.From);

            if (!string.IsNullOrEmpty(this.EmailSettings.ReplyToAddress))
            {
                m.ReplyToList.Add(new MailAddress(EmailSettings.ReplyToAddress));
            }

            m.Subject = currentMessage.Subject;
            // The signature is used only as a fallback, so content "" or null gives a body that is
            // just EmailSignature.
            m.Body = !string.IsNullOrEmpty(currentMessage.Content) ? currentMessage.Content : EmailSettings.EmailSignature;
            m.IsBodyHtml = currentMessage.IsBodyHtml;

            foreach (var item in currentMessage.Attachments)
            {
                // Regenerated attachments are read fresh from disk when the file exists. A missing
                // file falls through to the stored bytes, and if those are null too, the
                // attachment is skipped.
                if (item.RegenerateEveryTime)
                {
                    if (System.IO.File.Exists(item.AttachmentPath))
                    {
                        m.Attachments.Add(new Attachment(item.AttachmentPath));
                        continue;
                    }
                }
                if (item.AttachmentBytes != null)
                {
                    // Stored bytes take their file name from the last segment of AttachmentPath.
                    var att = new Attachment(new System.IO.MemoryStream(item.AttachmentBytes), System.IO.Path.GetFileName(item.AttachmentPath));
                    m.Attachments.Add(att);
                }
            }

            return m;
        }

    }
}
