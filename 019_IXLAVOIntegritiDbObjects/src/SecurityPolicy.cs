/*
 * Defines a serializable entity whose properties are stored as table columns through the IXLAVO
 * ORM mapping attributes. It holds password and login rules as plain values: numbers, flags and a
 * delimited list. Nothing here checks or applies those rules; it only stores them for other code
 * to read. The constructor gives each new instance its own Guid key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// This is one policy record holding the login rules for all operators. The IXLAVO* attributes
    /// on each column supply the label, category and help text shown in the policy editor.
    /// </summary>
    [EntityDisplayName("Security Policy", "Security Policies")]
    [Table]
    [Serializable]
    public class SecurityPolicy : IntegritiObject
    {
        public SecurityPolicy()
        {
            // Each new instance has a distinct, non-empty key before it is first saved, with no
            // need to ask the database for one.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// This and the other int settings start at 0 because the constructor sets only ID, and no
        /// range or sign is checked here.
        /// </summary>
        [IRDescription("Operator passwords will expire after the selected number of days. At this point the password will need to be changed on next login.")]
        [IRCategory("Policy Settings")]
        [Column]
        [IRDisplayName("Automatic Password Expiry (days)")]
        public int AutomaticExpiryDays { get; set; }

        [Column]
        [IRDescription("Sets the minimum length allowed for Operator passwords")]
        [IRCategory("Policy Settings")]
        [IRDisplayName("Minimum Password Length")]
        public int MinimumPasswordLength { get; set; }

        [IRDescription("If selected Operator passwords must contain upper and lower case letters")]
        [IRCategory("Policy Settings")]
        [IRDisplayName("Upper and Lower Case Letters")]
        [Column]
        public bool UpperAndLowerCase { get; set; }

        [IRCategory("Policy Settings")]
        [IRDescription("If selected Operator passwords must contain at least one numeric digit")]
        [IRDisplayName("Numeric Digit")]
        [Column]
        public bool NumericDigit { get; set; }

        [IRDisplayName("Special Character")]
        [IRDescription("If selected Operator passwords must contain at least one special character ('@', '#', '$', '.', ',', etc.)")]
        [IRCategory("Policy Settings")]
        [Column]
        public bool SpecialCharacter { get; set; }

        /// <summary>
        /// Only the flag is stored; the name-and-reverse comparison it turns on is not done in this
        /// class.
        /// </summary>
        [IRCategory("Policy Settings")]
        [IRDisplayName("Operator Name")]
        [Column]
        [IRDescription("If selected, Operator passwords cannot contain that Operator's name or the reverse of the Operator's name")]
        public bool OperatorName { get; set; }

        /// <summary>
        /// Stored as one string and may be null, since nothing assigns a default. For example,
        /// 'abcd1234;password' splits on ';' into two blocked passwords.
        /// </summary>
        [Column]
        [IRDescription("Operator passwords cannot be set to any of the passwords in the blacklist. \nSeparate blacklisted passwords with a ';' e.g. 'abcd1234;password'")]
        [IRCategory("Policy Settings")]
        [IRDisplayName("Blacklist")]
        public string Blacklist { get; set; }

        [IRDisplayName("Password History Size")]
        [IRDescription("The number of passwords an Operator must go through before reusing a password")]
        [Column]
        [IRCategory("Policy Settings")]
        public int PasswordHistorySize { get; set; }

        /// <summary>
        /// The class holds just this flag and has no link to the System Settings 2FA switch named
        /// in its description.
        /// </summary>
        [IRDisplayName("Enforce Two-Factor Authentication (2FA)")]
        [IRCategory("Policy Settings")]
        [IRDescription("If selected, Operator will be prompted on login to enrol for 2FA before continuing, if not yet enrolled. Only takes effect when 2FA Login is enabled in System Settings.")]
        [Column]
        public bool Enforce2FA { get; set; }
    }
}
