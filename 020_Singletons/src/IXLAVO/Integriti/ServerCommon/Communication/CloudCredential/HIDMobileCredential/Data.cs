/*
 * Defines the JSON data shapes exchanged with a remote mobile-credential service, serialized with
 * Newtonsoft attributes. These shapes cover user actions, SCIM search requests, paged list
 * responses with their resources, part numbers, callback registration, SDK version and
 * notifications. Properties marked NullValueHandling.Ignore are left out of the JSON while null,
 * so callers set only the fields a request needs. Each list response subclass holds a typed
 * Resources list, and GetResources returns it as a plain Resource list so paging code can handle
 * users and credentials alike.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.CloudCredential.HIDMobileCredential
{
    public partial class UserAction
    {
        [JsonProperty(PropertyName = "createInvitationCode", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateInvitationCode { get; set; }

        /// <summary>
        /// Bool view of a Yes/No string field, kept out of JSON. The getter is true only for "Yes"
        /// in any case, so "YES" gives true while null, "No" or any other text gives false. The
        /// setter always writes "Yes" or "No", so after it is used the field is no longer null and
        /// is always serialized.
        /// </summary>
        [JsonIgnore]
        public bool CreateInvitationCodeBool
        {
            get { return string.Equals(CreateInvitationCode, "Yes", StringComparison.InvariantCultureIgnoreCase); }
            set { CreateInvitationCode = value ? "Yes" : "No"; }
        }

        [JsonProperty(PropertyName = "sendInvitationEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string SendInvitationEmail { get; set; }

        [JsonIgnore]
        public bool SendInvitationEmailBool
        {
            get { return string.Equals(SendInvitationEmail, "Yes", StringComparison.InvariantCultureIgnoreCase); }
            set { SendInvitationEmail = value ? "Yes" : "No"; }
        }

        [JsonProperty(PropertyName = "assignCredential", NullValueHandling = NullValueHandling.Ignore)]
        public string AssignCredential { get; set; }

        [JsonIgnore]
        public bool AssignCredentialBool
        {
            get { return string.Equals(AssignCredential, "Yes", StringComparison.InvariantCultureIgnoreCase); }
            set { AssignCredential = value ? "Yes" : "No"; }
        }
        [JsonProperty(PropertyName = "partNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string PartNumber { get; set; }

        [JsonProperty(PropertyName = "credential", NullValueHandling = NullValueHandling.Ignore)]
        public string Credential { get; set; }
    }

    public class SearchRequest
    {
        /// <summary>
        /// Get-only, and it returns a new array holding the fixed search schema urn on every read.
        /// It has no null handling, so every serialized request carries it.
        /// </summary>
        [JsonProperty(PropertyName = "schemas")]
        public string[] Schemas
        {
            get { return new[] { "urn:hid:scim:wfa:api:2.0:Search" }; }
        }

        [JsonProperty(PropertyName = "attributes", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Attributes { get; set; }

        [JsonProperty(PropertyName = "filter", NullValueHandling = NullValueHandling.Ignore)]
        public string Filter { get; set; }

        [JsonProperty(PropertyName = "sortBy", NullValueHandling = NullValueHandling.Ignore)]
        public string SortBy { get; set; }

        [JsonProperty(PropertyName = "sortOrder", NullValueHandling = NullValueHandling.Ignore)]
        public string SortOrder { get; set; }

        /// <summary>
        /// Nullable so that unset paging values are omitted rather than sent as 0.
        /// </summary>
        [JsonProperty(PropertyName = "startIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? StartIndex { get; set; }

        [JsonProperty(PropertyName = "count", NullValueHandling = NullValueHandling.Ignore)]
        public int? Count { get; set; }
    }

    /// <summary>
    /// Base for paged list replies. These properties carry no JsonProperty names, so Newtonsoft
    /// matches them to JSON keys by name, ignoring case on read.
    /// </summary>
    public abstract class ListResponse
    {
        /// <summary>
        /// Each subclass returns its typed Resources list as a list of the base Resource type.
        /// </summary>
        public abstract List<Resource> GetResources();
        public int TotalResults { get; set; }
        public int ItemsPerPage { get; set; }
        public int StartIndex { get; set; }
        public string[] Attributes { get; set; }
    }

    public class GenericListResponse : ListResponse
    {
        public List<Resource> Resources { get; set; }

        public override List<Resource> GetResources()
        {
            // Returns the same list instance, so changes to the result also change Resources here.
            // The typed subclasses instead build a new list.
            return Resources;
        }
    }
    public class UserListResponse : ListResponse
    {
        public List<UserResource> Resources { get; set; }

        public override List<Resource> GetResources()
        {
            // OfType drops null entries, so the result can be shorter than Resources. A null
            // Resources list makes OfType throw ArgumentNullException.
            return Resources.OfType<Resource>().ToList();
        }
    }

    public class CredentialListResponse : ListResponse
    {
        public List<CredentialResource> Resources { get; set; }

        public override List<Resource> GetResources()
        {
            return Resources.OfType<Resource>().ToList();
        }
    }

    public class Resource
    {
        public string Id { get; set; }
        public ResourceMeta Meta { get; set; }
    }

    public class UserResource : Resource
    {
        public List<HIDValue> Emails { get; set; }
        public HIDName Name { get; set; }
    }

    public class CredentialResource : Resource
    {
        public string PartNumber { get; set; }
        public string CardNumber { get; set; }
        /// <summary>
        /// Reads and writes the enum as its member name string instead of a number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public HIDCredential.CredentialStatus Status { get; set; }
    }

    public class ResourceMeta
    {
        [JsonProperty(PropertyName = "resourceType", NullValueHandling = NullValueHandling.Ignore)]
        public string ResourceType { get; set; }
        /// <summary>
        /// Nullable so a missing or null lastModified stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "lastModified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? LastModified { get; set; }
        [JsonProperty(PropertyName = "location", NullValueHandling = NullValueHandling.Ignore)]
        public string Location { get; set; }

    }

    public class HIDPartNumber
    {
        public string Id { get; set; }
        public string PartNumber { get; set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public int AvailableQty { get; set; }
    }

    public class CallbackRegistration
    {
        public string CallbackURL { get; set; }
    }

    public class HIDSDKVersion
    {
        public string SDKVersion { get; set; }
    }

    /// <summary>
    /// Groups status notifications by the kind of object they concern. Each array may be null when
    /// that kind is absent from the payload.
    /// </summary>
    public class Notification
    {
        public NotificationData[] PacsUsers { get; set; }
        public NotificationData[] Invitations { get; set; }
        public NotificationData[] CredentialContainers { get; set; }
        public NotificationData[] Credentials { get; set; }
    }

    public class NotificationData
    {
        public string Id { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Not nullable, so a notification without a timestamp deserializes to DateTime.MinValue.
        /// </summary>
        public DateTime Timestamp{ get; set; }
    }
}
