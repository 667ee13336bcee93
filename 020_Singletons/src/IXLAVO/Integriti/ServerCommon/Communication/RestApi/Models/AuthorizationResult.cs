/*
 * Describes the outcome of an API login or authorization check as a state, a message, and session
 * data for a successful login. A result is built either from a state with an optional message or
 * from a shared login AuthenticationResult, which is mapped onto the matching state. Both paths go
 * through SetState, which fills Message from the state's description when no message is given. The
 * class also supplies documentation content through DocBuilder, but it offers no sample XML.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
    using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using Singletons;
    using System;
    using System.ComponentModel;
    using System.Security;
    using System.Xml.Linq;

    public class AuthorizationResult : IDocDescriptionProvider
    {
        [TypeConverterAttribute(typeof(EnumDescriptionTypeConverter))]
        public enum AuthorizationStates
        {
            [IRDescription("Successfully logged out")]
            LoggedOut = 0,

            [IRDescription("Success")]
            Success = 1,

            [IRDescription("Invalid Operator Scheme")]
            InvalidOperatorScheme,

            [IRDescription("Authentication scheme not configured")]
            AuthenticationSchemeNotConfigured,

            [IRDescription("Authentication scheme not licensed")]
            AuthenticationSchemeNotLicensed,

            [IRDescription("Unknown user or incorrect password")]
            UnknownOperatorOrIncorrectPassword,

            [IRDescription("Operator disabled")]
            OperatorDisabled,

            [IRDescription("Insufficient Active Directory Group Membership")]
            InsufficientActiveDirectoryGroupMembership,

            [IRDescription("Authentication Failed")]
            Failure,

            [IRDescription("Server Locked Out")]
            ServerLockedOut,

            [IRDescription("Operator Locked Out")]
            OperatorLockedOut,

            [IRDescription("Two-Factor Authentication code required")]
            TwoFactorAuthCodeRequired,

            [IRDescription("Invalid Two-Factor Authentication code or Push Authentication Denied")]
            TwoFactorAuthCodeInvalid,

            [IRDescription("Invalid 2FA Backup code")]
            BackupCodeInvalid,

            [IRDescription("Unable to Communicate with Authentication Server")]
            UnableToCommunicateWithAuthenticationServer,

            [IRDescription("Use Basic Authentication Protocol")]
            UseBasicAuth,

            [IRDescription("Rest API Key required")]
            RestApiKeyRequired,

            [IRDescription("Invalid Rest API Key")]
            InvalidRestApiKey,

            [IRDescription("Insufficient Unlock Integration License")]
            InsufficientUnlockIntegrationLicense,

            [IRDescription("Insufficient REST API Feature Type License")]
            InsufficientAPIFeatureTypeLicense,

            [IRDescription("Unsupported Authentication Method")]
            UnsupportedAuthenticationMethod,

            [IRDescription("Insufficient Operator Permission to use API")]
            InsufficientOperatorApiPermission,

            [IRDescription("The requested API is disabled in the communication handler settings")]
            APINotConfiguredForService,

            [IRDescription("Reading from the specified Entity not allowed")]
            ReadEntityNotAllowed,

            [IRDescription("Reading (summary only) from the specified Entity not allowed")]
            ReadSummaryNotAllowed,

            [IRDescription("Writing to the specified Entity not allowed")]
            WriteEntityNotAllowed,

            [IRDescription("Deleting the specified Entity not allowed")]
            DeleteEntityNotAllowed
        }

        public AuthorizationResult()
        {
        }

        /// <summary>
        /// The message is optional; a null or empty message makes SetState use the state's
        /// description instead.
        /// </summary>
        public AuthorizationResult(AuthorizationStates state, string message = null)
        {
            SetState(state, message);
        }

        /// <summary>
        /// Maps each shared login result that has a same-named counterpart onto that state. States
        /// such as UseBasicAuth, RestApiKeyRequired or the entity permission states can only be
        /// reached through the other constructor or SetState.
        /// </summary>
        public AuthorizationResult(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult result)
        {
            switch (result)
            {
                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Failure:
                    SetState(AuthorizationStates.Failure);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Success:
                    SetState(AuthorizationStates.Success);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.InvalidOperatorScheme:
                    SetState(AuthorizationStates.InvalidOperatorScheme);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.AuthenticationSchemeNotConfigured:
                    SetState(AuthorizationStates.AuthenticationSchemeNotConfigured);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.AuthenticationSchemeNotLicensed:
                    SetState(AuthorizationStates.AuthenticationSchemeNotLicensed);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.UnknownOperatorOrIncorrectPassword:
                    SetState(AuthorizationStates.UnknownOperatorOrIncorrectPassword);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.OperatorDisabled:
                    SetState(AuthorizationStates.OperatorDisabled);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.InsufficientActiveDirectoryGroupMembership:
                    SetState(AuthorizationStates.InsufficientActiveDirectoryGroupMembership);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.ServerLockedOut:
                    SetState(AuthorizationStates.ServerLockedOut);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.OperatorLockedOut:
                    SetState(AuthorizationStates.OperatorLockedOut);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.TwoFactorAuthCodeRequired:
                    SetState(AuthorizationStates.TwoFactorAuthCodeRequired);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.TwoFactorAuthCodeInvalid:
                    SetState(AuthorizationStates.TwoFactorAuthCodeInvalid);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.BackupCodeInvalid:
                    SetState(AuthorizationStates.BackupCodeInvalid);
                    break;

                case IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.UnableToCommunicateWithAuthenticationServer:
                    SetState(AuthorizationStates.UnableToCommunicateWithAuthenticationServer);
                    break;

                // Any login result without a case here, including values added to the shared enum
                // later, is reported as a plain Failure.
                default:
                    SetState(AuthorizationStates.Failure);
                    break;
            }
        }

        [IRDescription("The Authorization State")]
        public AuthorizationStates AuthorizationState { get; set; }

        [IRDescription("The Message Associated with the result")]
        public string Message { get; set; }

        [IRDescription("The Session ID, if Successfully Logged In")]
        public string SessionID { get; set; }

        /// <summary>
        /// Counted in minutes; it stays 0 unless a caller sets it, which it does only after a
        /// successful login.
        /// </summary>
        [IRDescription("The Session Expiry Time in Minutes, if Successfully Logged In")]
        public int SessionTimeout { get; set; }

        public void AddToMessage(string message)
        {
            // string.Concat treats a null Message as empty, so appending "abc" to a null message
            // gives "abc". No separator is inserted between the parts.
            this.Message = string.Concat(this.Message, message);
        }

        public void SetState(AuthorizationStates state, string message = null)
        {
            AuthorizationState = state;
            // Both null and "" fall back to the state's Description() text. For example,
            // SetState(Success) sets Message to the description of Success, while
            // SetState(Success, "Welcome") keeps "Welcome".
            if (string.IsNullOrEmpty(message))
            {
                this.Message = this.AuthorizationState.Description();
            }
            else
            {
                this.Message = message;
            }
        }

        public virtual DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // The documentation describes this instance as it stands, so its current property
            // values are the ones shown.
            return DocBuilder.CreateObjectDocRaw(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            // Any caller asking this type for sample XML gets a NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
