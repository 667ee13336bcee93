/*
 * Declares configuration contracts for external credentials: which credential types are supported,
 * which users get credentials created or revoked automatically, card number ranges, and how
 * invitations go out by e-mail and SMS, plus a sync direction choice. The auto-generate contract
 * extends the supported-types one, and the child send contract extends the send contract.
 */
namespace IXLAVO.Integriti.DbObjects.Integrations
{

    public interface IAutoGenerateExternalCredentials : IExternalCredentialConfig
    {
        DBObjectFilter AutoGenerateCredentialUserFilter { get; }
        DBObjectFilter AutoRevokeCredentialUserFilter { get; }
        ExternalCredentialType AutoGenerateCredentialType { get; }
    }

    public interface IExternalCredentialConfig
    {
        ExternalCredentialType SupportedExternalCredentialTypes { get; set; }
    }

    public interface IGenerateCardNumberConfig
    {
        int CardStartPoint { get; }
        int CardEndPoint { get; }
        bool RandomCardNumbers { get; }
    }

    /// <summary>
    /// Pairs the inherited send settings with read-only counterparts prefixed Actual, covering each
    /// of them except the two invitation-enabled flags.
    /// </summary>
    public interface ISendExternalCredentialChildConfig : ISendExternalCredentialConfig
    {
        bool ActualSend3rdPartyInvitations { get; }
        bool ActualSend1stPartyInvitations { get; }
        string ActualEmailCustomFieldKeyName { get; }
        CommunicationService ActualEmailSenderService { get; }
        string ActualEmailInvitationFormat { get; }
        string ActualEmailSubjectFormat { get; }
        bool ActualUseHtmlForEmailBody { get; }
        bool ActualIncludeCredentialDataAsEmailAttachment { get; }

        string ActualMobileNumberCustomFieldKeyName { get; }
        CommunicationService ActualSMSSenderService { get; }
        string ActualSMSInvitationFormat { get; }
    }

    public interface ISendExternalCredentialConfig
    {
        bool Send3rdPartyInvitations { get; }
        bool Send1stPartyInvitations { get; }

        /// <summary>
        /// The two custom field key names are the only settable members of this contract; the rest
        /// are read-only.
        /// </summary>
        string EmailCustomFieldKeyName { get; set; }

        CommunicationService EmailSenderService { get; }
        string EmailInvitationFormat { get; }
        
        string EmailSubjectFormat { get; }
        
        bool EmailInvitationEnabled { get; }

        string MobileNumberCustomFieldKeyName { get; set; }

        CommunicationService SMSSenderService { get; }
        string SMSInvitationFormat { get; }
        bool SMSInvitationEnabled { get; }
        bool UseHtmlForEmailBody { get; }
        bool IncludeCredentialDataAsEmailAttachment { get; }
    }

    /// <summary>
    /// ToThirdParty is 0, FromThirdParty is 1 and BiDirectional is 2.
    /// </summary>
    public enum ThirdPartySyncDirection
    {
        ToThirdParty,
        FromThirdParty,
        BiDirectional
    }
}
