/*
 * Declares the two-factor, OAuth, security policy and PIN message settings of SystemSettings as
 * plain get/set properties. The Column and ManyToOne attributes tie them to the ORM, while the IR
 * attributes, Browsable and Visibility decide how, and whether, an editor shows them. The OAuth
 * pair stays mapped but hidden and marked Obsolete, so stored values still load while code that
 * uses them gets a warning.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SystemSettings : DBObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Browsable false keeps this out of the property grid and EditorBrowsable Never keeps it
        /// out of IntelliSense, yet Column keeps it mapped, so existing values still round-trip.
        /// </summary>
        [IRDisplayName("OAuth Client ID (Audience)")]
        [IRCategory("OAuth Authentication")]
        [IRDescription("Enter the Client ID for the OAuth system. This can be found in the OAuth System's configuration. This may be specified as the 'Audience' for the OAuth system.")]
        [Column]
        [Obsolete("This property is being replaced with the ExternalAuthenticationProvider table.")]
        [Visibility(VisLevel.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string OAuthClientId { get; set; }

        /// <summary>
        /// Unlike OAuthClientId it carries no display name or category, since no editor ever shows
        /// it.
        /// </summary>
        [Obsolete("This property is being replaced with the ExternalAuthenticationProvider table.")]
        [Visibility(VisLevel.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Column]
        public string OAuthClientSecret_Encrypted { get; set; }

        /// <summary>
        /// The checked combo box lets several TwoFactorAuthMode values be ticked at once, with a
        /// select-all option, so one stored value can combine modes.
        /// </summary>
        [Column]
        [IRCategory("2FA Authentication")]
        [IRDescription("Sets the 2FA login mode used by the system")]
        [IRDisplayName("Two-Factor Authentication (2FA) Login Mode")]
        [CheckedComboBoxEditor(EnumType = typeof(TwoFactorAuthMode), AllowSelectAll = true)]
        public TwoFactorAuthMode TwoFactorAuthMode { get; set; }

        [Column]
        [IRCategory("2FA Authentication")]
        [IRDescription("Sets the 2FA API Key used by the system")]
        [IRDisplayName("Duo Admin API Integration Key")]
        public string TwoFactorDuoAdminIKey { get; set; }

        /// <summary>
        /// PasswordPropertyText masks this secret in property editors, while the matching
        /// integration key above is shown in plain text.
        /// </summary>
        [Column]
        [PasswordPropertyText(true)]
        [IRCategory("2FA Authentication")]
        [IRDescription("Sets the 2FA API Key used by the system")]
        [IRDisplayName("Duo Admin API Secret Key")]
        public string TwoFactorDuoAdminSKey { get; set; }

        [Column]
        [IRCategory("2FA Authentication")]
        [IRDescription("Sets the 2FA API Key used by the system")]
        [IRDisplayName("Duo Auth API Integration Key")]
        public string TwoFactorDuoAuthIKey { get; set; }

        [Column]
        [PasswordPropertyText(true)]
        [IRCategory("2FA Authentication")]
        [IRDescription("Sets the 2FA API Key used by the system")]
        [IRDisplayName("Duo Auth API Secret Key")]
        public string TwoFactorDuoAuthSKey { get; set; }

        [Column]
        [IRCategory("2FA Authentication")]
        [IRDescription("Sets the 2FA API Key used by the system")]
        [IRDisplayName("Duo API Hostname")]
        public string TwoFactorDuoHost { get; set; }

        /// <summary>
        /// Stored as a reference to a SecurityPolicy record through the GlobalSecurityPolicy_ID
        /// column; its description says it overrides any other selected policy.
        /// </summary>
        [ManyToOne(ColumnName = "GlobalSecurityPolicy_ID")]
        [IRCategory("Security Policy")]
        [IRDescription("Sets a Security Policy to be applied to every Operator in the system. If set, this will overwrite any other selected Security Policies")]
        [IRDisplayName("Global Security Policy")]
        public SecurityPolicy GlobalSecurityPolicy { get; set; }

        /// <summary>
        /// Uses its own DefaultSecurityPolicy_ID column, so the global and default references are
        /// stored independently and may name different policies or the same one.
        /// </summary>
        [ManyToOne(ColumnName = "DefaultSecurityPolicy_ID")]
        [IRCategory("Security Policy")]
        [IRDescription("Sets a Security Policy to be applied to all Operators without a Security Policy set.")]
        [IRDisplayName("Default Security Policy")]
        public SecurityPolicy DefaultSecurityPolicy { get; set; }

        /// <summary>
        /// FormatString binds this text's formatting to the UserPinMessageContext type.
        /// </summary>
        [Column]
        [IRCategory("User Message Settings")]
        [IRDescription("Customize the text that is sent to your users when operators send them their PIN")]
        [IRDisplayName("Custom Send PIN To Users Message")]
        [FormatString(FormatType = typeof(UserPinMessageContext))]
        public string CustomSendPINToUsersMessage { get; set; }
    }
}
