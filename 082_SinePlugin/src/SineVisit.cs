/*
 * In-memory visit record and the person type used for both its visitor and host. Only SineUser
 * maps fields to camelCase JSON names; SineVisit has no attributes.
 */
using Newtonsoft.Json;
using System;

namespace SinePlugin
{
    public class SineVisit
    {
        public SineVisit()
        {
        }

        public Guid ID { get; set; }
        public SineUser Visitor { get; set; }
        public SineUser Host { get; set; }
        public DateTimeOffset ValidFromUTC { get; set; }
        public DateTimeOffset ValidToUTC { get; set; }
        public Guid AssignedCardID { get; set; }
        public string CheckoutURL { get; set; }
    }

    public class SineUser
    {
        public SineUser()
        {
        }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// Without a JsonProperty attribute, this is written under its C# name if serialized,
        /// alongside the camelCase contact fields.
        /// </summary>
        public long UserID { get; set; }
    }
}
