/*
 * Authenticates users against an external OAuth resource-owner-password provider, keeping one
 * shared instance that holds a client built from the stored system settings and provider record.
 * Initialize must be called before Instance is first read, because Instance reads the Lazy set up
 * there and the service itself is only built on that first read. Construction subscribes to
 * data-change messages and loads the settings; each later change to SystemSettings triggers a
 * debounced reload under syncRoot. That reload rebuilds the client only when the issuer, client ID
 * or secret differ, and clears it when OAuth or the provider is off. Authenticate checks the
 * licence and then calls the current client, mapping any failure to ExternalAuthError.
 */
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Authentication;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Singletons
{
    public class ExternalAuthService : IDisposable
    {
        /// <summary>
        /// Stays null until Initialize runs.
        /// </summary>
        private static Lazy<ExternalAuthService> lazyInstance;
        /// <summary>
        /// Null whenever OAuth is disabled or no usable provider exists; otherwise built from the
        /// three fields below.
        /// </summary>
        private ResourceOwnerValidator client;
        private readonly DatabaseManager serverConnection;
        /// <summary>
        /// Cached provider values, compared on each reload to decide whether the client must be
        /// rebuilt.
        /// </summary>
        private string authority;
        private string clientId;
        private string clientSecret;
        /// <summary>
        /// Collapses bursts of settings-change messages into one reload.
        /// </summary>
        private readonly ThrottledAction settingsReloadThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(100d));
        /// <summary>
        /// Guards reloads and client replacement so two reloads cannot interleave.
        /// </summary>
        private readonly object syncRoot = new object();

        public ExternalAuthService(DatabaseManager databaseManager)
        {
            serverConnection = databaseManager;
            serverConnection.MessagingServices.MessageReceived += OnMessageReceived;
            LoadSettings();
        }

        public static ExternalAuthService Instance
        {
            get
            {
                return lazyInstance.Value;
            }
        }

        public static void Initialize(DatabaseManager databaseManager)
        {
            lazyInstance = new Lazy<ExternalAuthService>(() => new ExternalAuthService(databaseManager));
        }

        /// <summary>
        /// Disposes the instance only if it was ever created, so calling this before Instance was
        /// read builds nothing.
        /// </summary>
        public static void Reset()
        {
            if (lazyInstance.IsValueCreated)
            {
                Instance.Dispose();
            }
        }

        /// <summary>
        /// Messages about other entity types, and messages of other kinds, are ignored.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage message = e.Message as DataChangedMessage;
            if (message != null)
            {
                //  reload when the system settings change
                if (typeof(SystemSettings) == message.EntityType)
                {
                    settingsReloadThrottle.Debounce(LoadSettings, true);
                }
            }
        }

        /// <summary>
        /// Reads the first SystemSettings row and the matching provider, then decides whether to
        /// clear, keep or rebuild the client.
        /// </summary>
        private void LoadSettings()
        {
            lock (syncRoot)
            {
                using (ISession session = serverConnection.GetSession())
                {
                    SystemSettings settings = session.CreateQuery<SystemSettings>().FirstResult();
                    ExternalAuthenticationProvider provider;
                    if (!TryGetProvider(session, settings, out provider))
                    {
                        // The cached authority, ID and secret are kept, so re-enabling the same
                        // provider still yields changed as false; the client != null check below
                        // then forces a rebuild.
                        client = null;
                        return;
                    }

                    //  keep the current client if nothing has changed
                    if (!UpdateProviderSettings(provider) && client != null)
                    {
                        return;
                    }

                    // ReleaseClient takes syncRoot again, which Monitor allows on the same thread.
                    ReleaseClient();
                    client = new ResourceOwnerValidator(authority, clientId, clientSecret);
                }
            }
        }

        /// <summary>
        /// Copies each differing provider value into the cached fields and reports whether any
        /// changed.
        /// </summary>
        private bool UpdateProviderSettings(ExternalAuthenticationProvider provider)
        {
            bool changed = false;

            if (!string.Equals(provider.GetIssuerUrl(), authority))
            {
                // The issuer URL is stored without trailing slashes, for example an issuer ending
                // in "/" is cached without it.
                authority = provider.GetIssuerUrl().TrimEnd('/');
                changed = true;
            }

            if (!string.Equals(provider.ClientID, clientId))
            {
                clientId = provider.ClientID;
                changed = true;
            }

            string secret = provider.ClientSecretEncrypted;
            bool secretChanged;
            // A null secret on the provider keeps the previously cached secret rather than
            // clearing it.
            if (secret == null)
            {
                secretChanged = false;
            }
            else
            {
                secretChanged = secret != clientSecret;
            }

            if (secretChanged)
            {
                clientSecret = provider.ClientSecretEncrypted;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Succeeds only when settings exist, OAuth is enabled, the first provider of the
        /// resource-owner-password type is enabled, and it has a non-blank issuer URL.
        /// </summary>
        private bool TryGetProvider(ISession session, SystemSettings settings, out ExternalAuthenticationProvider provider)
        {
            if (settings == null || !settings.EnableOAuthAuthentication)
            {
                provider = null;
                return false;
            }

            // Loads every provider and picks the first of the required type; others of that type
            // are not considered.
            provider = session.CreateQuery<ExternalAuthenticationProvider>().List().FirstOrDefault(p => p.Type == ExternalAuthenticationProviderType.OAuth_Resource_Owner_Password);
            if (provider != null && provider.Enabled)
            {
                return !string.IsNullOrWhiteSpace(provider.GetIssuerUrl());
            }

            return false;
        }

        /// <summary>
        /// An unlicensed feature is reported before any network call and without the operator.
        /// </summary>
        public LoginResult Authenticate(LoginParameters loginParameters, Guid sessionId, Operator anOperator)
        {
            if (!LicenseManager2.Instance.HasFeature(FeatureType.OAuthAuthentication))
            {
                return new LoginResult(LoginResult.AuthenticationResult.NotLicensed, null);
            }

            try
            {
                // Every exception from the external call, including one raised while no client is
                // configured, is logged and turned into ExternalAuthError.
                return new LoginResult(AuthenticateUser(loginParameters, sessionId), anOperator);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, ResourceStrings.FromMilliseconds(267962));
                return new LoginResult(LoginResult.AuthenticationResult.ExternalAuthError, anOperator);
            }
        }

        private LoginResult.AuthenticationResult AuthenticateUser(LoginParameters loginParameters, Guid sessionId)
        {
            // Reads the field once, so a reload that replaces or clears it mid-call does not
            // affect this request.
            ResourceOwnerValidator currentClient = client;
            string userName = loginParameters.UserName;
            string password = loginParameters.EncryptedPassword;
            OpenIdConnectClient.ILoginResponse response = currentClient.Authenticate(new OpenIdConnectClient.EncryptedCredentials(userName, password, sessionId));
            return ExternalLoginStatus.ToAuthenticationResult(response.LoginResult);
        }

        /// <summary>
        /// Unsubscribes first, so no further reloads are started by messages after disposal.
        /// </summary>
        public void Dispose()
        {
            serverConnection.MessagingServices.MessageReceived -= OnMessageReceived;
            ReleaseClient();
        }

        private void ReleaseClient()
        {
            lock (syncRoot)
            {
                client = null;
            }
        }

        private class TokenResponse
        {
            [JsonProperty(PropertyName = "token_type")]
            public string TokenType { get; set; }

            [JsonProperty(PropertyName = "expires_in")]
            public int ExpiresIn { get; set; }

            [JsonProperty(PropertyName = "access_token")]
            public string AccessToken { get; set; }

            [JsonProperty(PropertyName = "scope")]
            public string Scope { get; set; }

            [JsonProperty(PropertyName = "id_token")]
            public string IdToken { get; set; }
        }
    }
}
