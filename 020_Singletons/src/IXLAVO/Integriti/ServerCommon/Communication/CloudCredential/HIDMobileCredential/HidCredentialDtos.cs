using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Communication;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IXLAVO.Integriti.ServerCommon.Communication.CloudCredential.HIDMobileCredential
{
    /// <summary>The portal's token reply; the token counts as expired once its lifetime from receipt has passed.</summary>
    public class HIDAuthenticationDetails
    {
        private readonly DateTime receivedUtc = DateTime.UtcNow;

        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }

        [JsonIgnore]
        public bool IsTokenExpired => string.IsNullOrEmpty(access_token) || DateTime.UtcNow >= receivedUtc.AddSeconds(expires_in);
    }

    /// <summary>A user record as sent to the portal (create, update, user action).</summary>
    public class UserDetailsBase
    {
        [JsonProperty(PropertyName = "schemas", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Schemas { get; set; }

        [JsonProperty(PropertyName = "externalId", NullValueHandling = NullValueHandling.Ignore)]
        public string ExternalId { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public HIDName Name { get; set; }

        [JsonProperty(PropertyName = "extendedFields", NullValueHandling = NullValueHandling.Ignore)]
        public List<HIDValue> ExtendedFields { get; set; }

        [JsonProperty(PropertyName = "userAction", NullValueHandling = NullValueHandling.Ignore)]
        public UserAction UserAction { get; set; }

        [JsonIgnore]
        public HIDPortalVersion IntegritiHidPortalVersion { get; set; }
    }

    /// <summary>A user record with its credential containers and invitations.</summary>
    public class UserDetailsFull : UserDetailsBase
    {
        [JsonProperty(PropertyName = "credentialContainers")]
        public List<CredentialContainer> CredentialContainers { get; set; } = new List<CredentialContainer>();

        [JsonProperty(PropertyName = "userInvitations")]
        public List<HIDUserInvitation> UserInvites { get; set; } = new List<HIDUserInvitation>();
    }

    /// <summary>The portal's reply to a user create/update/action: the credentials and invitations it made.</summary>
    public class UserDetailsUpdateResponse : UserDetailsBase
    {
        [JsonProperty(PropertyName = "credentials")]
        public List<HIDCredential> Credentials { get; set; }

        [JsonProperty(PropertyName = "userInvitations")]
        public List<HIDUserInvitation> UserInvites { get; set; }
    }

    /// <summary>A user invitation (the code a phone redeems).</summary>
    public class HIDUserInvitation
    {
        public enum InvitationStatus
        {
            Pending,
            Acknowledged,
            Failed,
            Expired,
            Cancelled
        }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "invitationCode")]
        public string InvitationCode { get; set; }

        [JsonProperty(PropertyName = "status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public InvitationStatus Status { get; set; }
    }

    /// <summary>A device (phone) of a user with the credentials issued to it.</summary>
    public class CredentialContainer
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "credentials")]
        public List<HIDCredential> Credentials { get; set; } = new List<HIDCredential>();
    }

    /// <summary>The reply to a part number (credential pool) request.</summary>
    public class HIDResponseData
    {
        [JsonProperty(PropertyName = "data")]
        public List<HIDPartNumber> CommData { get; set; }
    }

    /// <summary>Attributes asked for when looking a user up for a card assignment.</summary>
    public static class HIDUserDetailsExtension
    {
        public const string FULL_USER_FETCH_SUPPORT_KEY = "fullUserFetch";
        public const string GET_EXISTING_HID_CARDS_SUPPORT_KEY = "credentialContainers";
        public const string GET_PROFILE_IMAGE_SUPPORT_KEY = "profileImage";
    }

    /// <summary>The steps a user action asks the portal for.</summary>
    public partial class UserAction
    {
        [JsonProperty(PropertyName = "language", NullValueHandling = NullValueHandling.Ignore)]
        public string Language { get; set; }

        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        public void CreateCredential(bool create) { AssignCredentialBool = create; }

        public void UpdateCredential(bool update) { CreateInvitationCodeBool = update; }

        public void InviteUser(bool invite) { SendInvitationEmailBool = invite; }

        public void UpdateLanguage(string language) { Language = language; }

        public void UpdateEmail(string email) { Email = email; }
    }
}
