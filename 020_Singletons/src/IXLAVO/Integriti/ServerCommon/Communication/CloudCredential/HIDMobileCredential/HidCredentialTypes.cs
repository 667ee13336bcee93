using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IXLAVO.Integriti.ServerCommon.Communication.CloudCredential.HIDMobileCredential
{
    /// <summary>
    /// One value of a multi-valued field of the HID user record (emails, extended fields); two are
    /// equal when their values are, so a record's list can be searched for a reference.
    /// </summary>
    public class HIDValue
    {
        public HIDValue()
        {
        }

        public HIDValue(string value)
        {
            Value = value;
        }

        [JsonProperty(PropertyName = "value", NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }

        public override bool Equals(object obj) => obj is HIDValue other && string.Equals(Value, other.Value);

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;
    }

    /// <summary>The name of the HID user record.</summary>
    public class HIDName
    {
        public HIDName()
        {
        }

        public HIDName(string givenName, string familyName)
        {
            GivenName = givenName;
            FamilyName = familyName;
        }

        [JsonProperty(PropertyName = "givenName", NullValueHandling = NullValueHandling.Ignore)]
        public string GivenName { get; set; }

        [JsonProperty(PropertyName = "familyName", NullValueHandling = NullValueHandling.Ignore)]
        public string FamilyName { get; set; }
    }

    /// <summary>A mobile credential of the HID portal and its issue/revoke status.</summary>
    public class HIDCredential
    {
        /// <summary>The portal's credential states, read by name.</summary>
        public enum CredentialStatus
        {
            Unbound,
            Issue_Initiated,
            Issuing,
            Issued,
            Issuing_Failure,
            Revoke_Initiated,
            Revoking,
            Revoked,
            Revoking_Failure
        }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "value", NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public CredentialStatus Status { get; set; }
    }
}
