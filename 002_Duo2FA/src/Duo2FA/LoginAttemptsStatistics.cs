/*
 * Deserializes authentication attempt counts, keyed by result name, into integer properties; the
 * wrapper reads them from a response object's "authentication_attempts" field.
 */
using Newtonsoft.Json;

namespace Duo2FA
{
    public class LoginAttemptsStatistics
    {
        /// <summary>
        /// A result key absent from the JSON leaves its count at the int default of 0.
        /// </summary>
        [JsonProperty(PropertyName = "ERROR")]
        public int Errors { get; set; }

        [JsonProperty(PropertyName = "FAILURE")]
        public int Failures { get; set; }

        [JsonProperty(PropertyName = "FRAUD")]
        public int Frauds { get; set; }

        [JsonProperty(PropertyName = "SUCCESS")]
        public int Successes { get; set; }
    }

    public class LoginAttemptsStatisticsWrapper
    {
        [JsonProperty(PropertyName = "authentication_attempts")]
        public LoginAttemptsStatistics LoginAttemptsStatistics { get; set; }
    }



}
