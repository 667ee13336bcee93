/*
 * Builds one e-mail message and the SMTP client that sends it, both configured in the constructor
 * and kept for the object's lifetime. Attachments, from a file or a byte array, are added
 * afterwards through a shared helper that can mark them inline for an HTML body, so they must be
 * added before sending. Send runs on the calling thread and lets failures propagate.
 * Send_InSeparateThread runs the same SendEmail on the thread pool and reports completion through
 * a ManualResetEvent. Dispose releases the message and then the client.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading;
using System.IO;

namespace BrivaRia.GeneralTools
{
    public class SmtpEmail : IDisposable
    {
        private readonly SmtpClient _smtpClient;
        private readonly MailMessage _mailMessage;

        public SmtpEmail(string strMailServer, int iPortNumber, bool bEnableSSL, string strUserName,
                         string strPassword,   string strFrom,  string [] astrToAddresses, 
                         string strSubject,  string strBody, bool bIsBodyHtml = false)
        {
            // The client logs in with the given user name and password rather than the process's
            // default credentials, and EnableSsl decides whether the connection is encrypted.
            _smtpClient = new SmtpClient(strMailServer);
            _smtpClient.Port = iPortNumber;
            
            _smtpClient.UseDefaultCredentials = false;
            _smtpClient.Credentials = new NetworkCredential(strUserName, strPassword);
            _smtpClient.EnableSsl = bEnableSSL;

            _mailMessage = new MailMessage();
            
            _mailMessage.From = new MailAddress(strFrom);
            
            // Each address is parsed by MailAddress, which throws FormatException for malformed
            // text, so one bad recipient aborts construction.
            foreach (var to in astrToAddresses)
                _mailMessage.To.Add(new MailAddress(to));

            _mailMessage.Subject = strSubject;
            _mailMessage.Body = strBody;
            _mailMessage.IsBodyHtml = bIsBodyHtml;
        }

        /// <summary>
        /// Single-recipient form: wraps the address in a one-element array and delegates to the
        /// main constructor.
        /// </summary>
        public SmtpEmail(string strMailServer, int iPortNumber, bool bEnableSSL, string strUserName,
                         string strPassword, string strFrom, string strToAddress,
                         string strSubject, string strBody, bool bIsBodyHtml = false) : 
                            this(strMailServer, iPortNumber, bEnableSSL, strUserName, strPassword, strFrom,
                                                             new string[] { strToAddress }, 
                                                             strSubject, strBody, bIsBodyHtml)
        {       }

        /// <summary>
        /// A non-null content ID marks the attachment inline, so an HTML body can reference it with
        /// a cid: URL matching that ID. With null it stays an ordinary attachment.
        /// </summary>
        private void AddToAttachments(Attachment a, string strInlineContentId)
        {
            if (strInlineContentId != null)
            {
                //Add inline content ID for referencing it in the HTML
                a.ContentDisposition.Inline = true;
                a.ContentId = strInlineContentId;
            }

            _mailMessage.Attachments.Add(a);
        }
        
        public void AddAttachment(string strFilePath, string strAttachedAsFileName = null,
                                  string strInlineContentId = null, string strMediaType = null)
        {
            if (!File.Exists(strFilePath))
                throw new Exception("The file to attach: " + strFilePath + " doesn't exist...");

            Attachment a = new Attachment(strFilePath);

            if (strAttachedAsFileName == null)
                strAttachedAsFileName = Path.GetFileName(strFilePath);

            a.Name = strAttachedAsFileName;

            // The extension is lowercased so that "Photo.JPG" matches ".jpg" and gets image/jpeg.
            // An explicit strMediaType skips this lookup entirely, and an unlisted extension
            // throws only when none was given.
            string strFileExtension = Path.GetExtension(strFilePath).ToLower();
            if (strMediaType == null)
            {
                // Note from:  http://msdn.microsoft.com/en-us/library/system.net.mime.mediatypenames.aspx
                //    "Multipart formats and message/rfc822 are not supported by the System.Net.Mime class.
                //     The Multipart form are managed by the System.Net.Mail.AlternateViewCollection class
                //      and the System.Net.Mail.AttachmentCollection class."

                if (strFileExtension == ".txt")
                    a.ContentType.MediaType = MediaTypeNames.Text.Plain;
                else if (strFileExtension == ".rtf" || strFileExtension == ".rtfd")
                    a.ContentType.MediaType = MediaTypeNames.Text.RichText;
                else if (strFileExtension == ".html")
                    a.ContentType.MediaType = MediaTypeNames.Text.Html;
                else if (strFileExtension == ".xml")
                    a.ContentType.MediaType = MediaTypeNames.Text.Xml;
                else if (strFileExtension == ".bmp")
                    a.ContentType.MediaType = "image/bmp";
                else if (strFileExtension == ".gif")
                    a.ContentType.MediaType = MediaTypeNames.Image.Gif;
                else if (strFileExtension == ".jpg" || strFileExtension == ".jpeg")
                    a.ContentType.MediaType = MediaTypeNames.Image.Jpeg;
                else if (strFileExtension == ".tif" || strFileExtension == ".tiff")
                    a.ContentType.MediaType = MediaTypeNames.Image.Tiff;
                else if (strFileExtension == ".pdf")
                    a.ContentType.MediaType = MediaTypeNames.Application.Pdf;
                else
                    throw new Exception("Unknown media type to attach: " + strFileExtension + " and media type wasn't specified by the call to AddAttachment(..)");
            }else
                a.ContentType.MediaType = strMediaType;

            AddToAttachments(a, strInlineContentId);
        }

        public void AddAttachment(byte[] baData, string strAttachedAsFileName,
                                  string strInlineContentId = null, string strMediaType = null)
        {
            // The stream wraps baData. strMediaType, when given, overrides the content type the
            // Attachment was created with.
            Attachment a = new Attachment(new MemoryStream(baData), strAttachedAsFileName);

            if (strMediaType != null)
                a.ContentType.MediaType = strMediaType;
            
            AddToAttachments(a, strInlineContentId);
        }




        /// <summary>
        /// If Send throws on the background thread, the exception is caught there and the event is
        /// still set, so a waiting caller is released. A synchronous send passes the exception on.
        /// </summary>
        private void SendEmail(object objParam)
        {
            try
            {
                _smtpClient.Send(_mailMessage);
            }
            catch (Exception)
            {
                // A null parameter means a synchronous call from Send, so the exception is
                // rethrown. On the pool thread it is swallowed, and only the event marks the end.
                if (objParam == null)
                    throw;
            }
            finally
            {
                if (objParam != null)
                    if (objParam is ManualResetEvent)
                        ((ManualResetEvent)objParam).Set();
            }
        }

        /// <summary>
        /// The returned event is signalled once the send attempt ends, whether or not it succeeded. The caller must not
        /// dispose this object until the event is set, and must dispose the event itself.
        /// </summary>
        public ManualResetEvent Send_InSeparateThread()
        {
            // Created unsignalled, so WaitOne blocks until SendEmail's finally block sets it.
            ManualResetEvent manualReset = new ManualResetEvent(false);
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.SendEmail), manualReset);
            return manualReset;
        }
        /// <summary>
        /// Blocks until the server accepts the message or an exception escapes from
        /// SmtpClient.Send.
        /// </summary>
        public void Send()
        { SendEmail(null); }

        /// <summary>
        /// Disposing the MailMessage also disposes its attachments and the streams they hold,
        /// including the MemoryStreams from the byte-array overload.
        /// </summary>
        public void Dispose()
        {
            if (_mailMessage != null)
                _mailMessage.Dispose();

            if (_smtpClient != null)
                _smtpClient.Dispose();
        }
    }
}
