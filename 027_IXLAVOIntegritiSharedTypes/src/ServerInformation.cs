/*
 * Describes what a server offers clients before login: which authentication methods are allowed,
 * two-factor settings, version and product name, and the OAuth providers to choose from.
 * OAuthProviderInformation is the client-facing summary of one provider.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

#endregion

namespace IXLAVO.Integriti.SharedTypes
{
    [Serializable]
    public partial class ServerInformation
    {
        /// <summary>
        /// Starts as an empty list, so callers can add providers without a null check.
        /// </summary>
        public ICollection<OAuthProviderInformation> OAuthProviders { get; set; } = new List<OAuthProviderInformation>();

        public bool AllowBuiltInAuthentication { get; set; }

        public bool AllowADAuthentication { get; set; }

        public bool AllowCurrentWindowsUserAuthentication { get; set; }

        public bool AllowOAuthAuthentication { get; set; }

        /// <summary>
        /// Computed from the two flags on each read and has no setter.
        /// </summary>
        public bool SSOEnabled => AllowADAuthentication || AllowOAuthAuthentication;
        public bool Enable2FALogin { get; set; }
        public TwoFactorAuthMode TwoFactorAuthMode { get; set; }

        public bool DynamicADUsers { get; set; }

        public Version Version { get; set; }

        public string ProductName { get; set; }

        public Guid RPCNonce { get; set; }

        [Serializable]
        public class OAuthProviderInformation
        {
            public OAuthProviderInformation()
            {

            }

            public OAuthProviderInformation(Guid id, string label, string issuerURI, string clientID, bool forceLoginPrompt)
            {
                ID = id;
                Label = label;
                IssuerURI = issuerURI;
                ClientID = clientID;
                ForceLoginPrompt = forceLoginPrompt;
            }

            /// <summary>
            /// Falls back to Name when Label is null or empty, so a provider with no label is shown
            /// by its name.
            /// </summary>
            public OAuthProviderInformation(ExternalAuthenticationProvider oAuthProvider)
                : this(oAuthProvider.ID, string.IsNullOrEmpty(oAuthProvider.Label) ? oAuthProvider.Name : oAuthProvider.Label, oAuthProvider.GetIssuerUrl(), oAuthProvider.ClientID, oAuthProvider.ForceLoginPrompt)
            {

            }

            public Guid ID { get; set; }

            public string Label { get; set; }

            public string IssuerURI { get; set; }

            public string ClientID { get; set; }

            public bool ForceLoginPrompt { get; set; }

            /// <summary>
            /// Left out of XML serialization, so a copy sent that way has a null IconUri.
            /// </summary>
            [XmlIgnore]
            public Uri IconUri { get; set; }

            public override string ToString()
            {
                return Label;
            }
        }
    }
}
