using System.Collections.Generic;

using Newtonsoft.Json;

namespace Duo2FA
{
    /// <summary>
    /// Model of a user account with its status and devices, and the source of the parameters sent
    /// for that user.
    /// </summary>
    public class DuoUser
    {
        /// <summary>
        /// Duo ID of the user.
        /// </summary>
        [JsonProperty(PropertyName = "user_id")]
        public string DuoUserId { get; set; }

        /// <summary>
        /// Username of the person.
        /// </summary>
        [JsonProperty(PropertyName = "username")]
        public string UserName { get; set; }

        /// <summary>
        /// First name of the person.
        /// </summary>
        [JsonProperty(PropertyName = "firstname")]
        public string FirstName { get; set; }

        /// <summary>
        /// Last name of the person.
        /// </summary>
        [JsonProperty(PropertyName = "lastname")]
        public string LastName { get; set; }

        /// <summary>
        /// Additional notes for the person.
        /// </summary>
        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Status of the user, one of the following values: "active", "bypass", "locked-out", "pending-deletion", "disabled".
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string StatusRaw
        {
            get
            {
                // A null Status falls to the default branch, so the serialized "status" is null.
                switch (this.Status)
                {
                    case UserStatus.Active:
                        return "active";
                    case UserStatus.Bypass:
                        return "bypass";
                    case UserStatus.LockedOut:
                        return "locked-out";
                    case UserStatus.PendingDeletion:
                        return "pending-deletion";
                    case UserStatus.Disabled:
                        return "disabled";
                    default:
                        return null;

                }
            }

            set
            {
                // Parsing is exact and case-sensitive, so "Active" throws; a JSON null leaves Status unset.
                // Deserializing a response with a status outside these five values fails the whole
                // object.
                switch (value)
                {
                    case "active":
                        this.Status = UserStatus.Active; break;
                    case "bypass":
                        this.Status = UserStatus.Bypass; break;
                    case "locked-out":
                        this.Status = UserStatus.LockedOut; break;
                    case "pending-deletion":
                        this.Status = UserStatus.PendingDeletion; break;
                    case "disabled":
                        this.Status = UserStatus.Disabled; break;
                    case null:
                        this.Status = null; break;
                    default:
                        throw new System.Exception("Unexpected status value: " + value + ". Expecting: active, bypass, locked-out, pending-deletion or disabled");

                }

            }

        }

        /// <summary>
        /// Not serialized itself; the JSON "status" string goes through StatusRaw instead.
        /// </summary>
        [JsonIgnore]
        public UserStatus? Status { get; set; }

        /// <summary>
        /// List of users's devices.
        /// </summary>
        [JsonProperty(PropertyName = "phones")]
        public List<DuoAuthenDevice> Phones { get; set; }

        /// <summary>
        /// Convenience view of the first device only, null when Phones is null or empty; any other
        /// devices are reached only through Phones.
        /// </summary>
        [JsonIgnore]
        public DuoAuthenDevice Phone { get { return this.Phones != null && this.Phones.Count > 0 ? this.Phones[0] : null; } }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Indicates whether the user has been enrolled yet.
        /// </summary>
        [JsonProperty(PropertyName = "is_enrolled")]
        public bool? IsEnrolled { get; set; }


        /// <summary>
        /// Helper function to construct the API call parameters of the user.
        /// </summary>
        /// <param name="dictParams">Dictionary of parameters.</param>
        /// <returns>Dictionary of parameters</returns>
        public Dictionary<string, string> GetApiCallParameters(Dictionary<string, string> dictParams = null)
        {
            // When a dictionary is passed in, user fields are added to it, and Add throws on a key
            // it already holds.
            if (dictParams == null)
            {
                dictParams = new Dictionary<string, string>();
            }

            if (this.DuoUserId != null) { dictParams.Add("user_id", this.DuoUserId); }
            if (this.UserName != null) { dictParams.Add("username", this.UserName); }
            // Checked on Status rather than StatusRaw because StatusRaw is only derived from it.
            // Every status value yields a non-null string here.
            if (this.Status != null) { dictParams.Add("status", this.StatusRaw); }

            if (this.FirstName != null) { dictParams.Add("firstname", this.FirstName); }
            if (this.LastName != null) { dictParams.Add("lastname", this.LastName); }
            if (this.Notes != null) { dictParams.Add("notes", this.Notes); }
            if (this.Email != null) { dictParams.Add("email", this.Email); }
            // Sent as "True" or "False" because bool.ToString capitalizes.
            if (this.IsEnrolled != null) { dictParams.Add("is_enrolled", this.IsEnrolled.Value.ToString()); }

            return dictParams;
        }
    }
}
