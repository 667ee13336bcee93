/*
 * Defines connection settings (address, login name and password) for a device integration, tagged
 * with category, display-name and description attributes so property editors group them under
 * "Connection". The password is held encrypted in the base class's Password storage. Reads decrypt
 * it, writes encrypt plain text, and the password is kept out of XML serialization.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integration.Util.DataStructures
{
    public class ConnectionConfigurationBase: Integriti.Integration.Interface.DeviceConnectionConfigurationBase 
    {
        public ConnectionConfigurationBase() 
        {
        }

        [IRCategory("Connection")]
	    [IRDescription("The IP Address of the server or device to connect to.")]
	    [IRDisplayName("Address")]
        [Display(GroupName = "Connection/")]
        public override string Address { get; set; }

        [IRDisplayName("Login Name")]
        [IRDescription("The Username of the User to connect to the server or device with.\r\n" +
                       "This User should have sufficient permissions configured to allow use of all " +
                       "of the features of the plugin to be used.")]
        [Display(GroupName = "Connection/")]
        [IRCategory("Connection")]
        public override string Name { get; set; }

        /// <summary>
        /// Reads return the decrypted form of the base class's stored value, so callers see plain
        /// text while the base keeps ciphertext; XmlIgnore keeps it out of XML output.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [PasswordPropertyText(true)]
        [IRDescription("The Password of the User to connect to the server or device with.")]
        [IRCategory("Connection")]
        [IRDisplayName("Password")]
        [XmlIgnore]
        public override string Password { get => DecryptIntegrationPassword(base.Password); 
            set
            {
                // A non-null value longer than 25 characters that changes when decrypted is
                // treated as already encrypted and stored unchanged, so assigning a stored
                // ciphertext back is not encrypted twice; any other value is encrypted.
                if (value != null)
                {
                    // to prevent re-encryption or corruption
                    if (value.Length > 25 && !DecryptIntegrationPassword(value).Equals(value))
                    {
                        base.Password = value;
                        return;
                    }
                }
                base.Password = EncryptIntegrationPassword(value);
            } 
        }

        /// <summary>
        /// Uses the ShouldSerialize&lt;PropertyName&gt; convention, which XmlSerializer and
        /// component-model designers recognise, to report Password as never needing serialization.
        /// </summary>
        public bool ShouldSerializePassword() { return false; }

        [Browsable(false)]
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Encrypts the password.
        /// </summary>
        protected string EncryptIntegrationPassword(string password)
        {
            return Util.Encryption.EncryptIntegrationPassword(password);
        }

        /// <summary>
        /// Decrypts the password.
        /// </summary>
        protected string DecryptIntegrationPassword(string encryptedPassword)
        {
            return Util.Encryption.DecryptIntegrationPassword(encryptedPassword);
        }
    }
}
