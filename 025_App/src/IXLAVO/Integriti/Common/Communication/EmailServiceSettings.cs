/*
 * Holds the SMTP configuration of an email sender: host, port, sender and CC addresses, default
 * subject, retry settings, and optional login with SSL. The MessageHandler attribute names
 * EmailMessageBuilder as the class that builds its messages. IsPropertyVisible hides the login
 * fields while no login is required.
 */
using System.ComponentModel;
using System.Linq;
using System.Web;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    [MessageHandler(MessageBuilderType = typeof(EmailMessageBuilder))]
    public class EmailServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Defaults are port 25, empty strings, no login and no SSL. ReplyToAddress and
        /// EmailSignature are not set here, so they stay null.
        /// </summary>
        public EmailServiceSettings()
        {
            PortNumber = 25;
            Host = string.Empty;
            From = string.Empty;
            CC = string.Empty;
            DefaultSubject = string.Empty;
            RequireLogin = false;
            Username = string.Empty;
            Password = string.Empty;
            UseSSL = false;
            // CommonMessageSettings gets its own instance, so the retry settings are not null on a
            // new object.
            CommonMessageSettings = new CommonMessageServiceSettings();
        }

        [IRDescription("Select the SMTP Server Host to be used to send emails from this Email Sender.")]
        [IRDisplayName("SMTP Server Host")]
        [IRCategory("Basic Configuration")]
        public string Host { get; set; }

        [IRCategory("Basic Configuration")]
        [IRDescription("The port to connect to. (This can be left as the default port of 25)")]
        [IRDisplayName("Port Number")]
        public int PortNumber { get; set; }

        [IRDescription("Select an email address to appear in the from field of emails.")]
        [IRDisplayName("From")]
        [IRCategory("Basic Configuration")]
        public string From { get; set; }

        [IRDisplayName("CC")]
        [IRDescription("If desired, choose an email address to appear in the CC field of emails.")]
        [IRCategory("Basic Configuration")]
        public string CC { get; set; }

        [IRDisplayName("Default Subject")]
        [IRCategory("Basic Configuration")]
        [IRDescription("Select the default subject to be used for emails sent, if one is not set elsewhere.")]
        public string DefaultSubject { get; set; }

        /// <summary>Reply-to address of sent emails, and the body used when a message has none (read by 020's SmtpEmailService).</summary>
        public string ReplyToAddress { get; set; }

        public string EmailSignature { get; set; }

        [IRDescription("Select the settings for attempting to resend emails.")]
        [IRDisplayName("Retry Settings")]
        [IRCategory("Basic Configuration")]
        public CommonMessageServiceSettings CommonMessageSettings { get; set; }

        [IRDescription("Select if a Login is requried for the SMTP Server Host.")]
        [IRDisplayName("Require Login")]
        [IRCategory("Security")]
        public bool RequireLogin { get; set; }

        [IRCategory("Security")]
        [IRDescription("The username for the SMTP Server Host login.")]
        [IRDisplayName("Username")]
        public string Username { get; set; }

        /// <summary>
        /// PasswordPropertyText(true) asks a property grid to mask the value as it is shown and
        /// typed.
        /// </summary>
        [IRDescription("The password for the SMTP Server Host login.")]
        [IRCategory("Security")]
        [PasswordPropertyText(true)]
        [IRDisplayName("Password")]
        public string Password { get; set; }

        [IRDescription("Select to use SSL security for this Email Sender.")]
        [IRDisplayName("Use SSL")]
        [IRCategory("Security")]
        public bool UseSSL { get; set; }

        /// <summary>
        /// Compares names exactly and case-sensitively. With RequireLogin false, "Username" and
        /// "Password" return false, while "username" or any other name, known or not, returns true.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName == "Username") { return RequireLogin; }
            if (propertyName == "Password") { return RequireLogin; }

            return true;
        }
    }
}
