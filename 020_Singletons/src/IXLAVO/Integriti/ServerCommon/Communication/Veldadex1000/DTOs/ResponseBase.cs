/*
 * Shared response fields and error shapes: every response type inherits version numbers, warning
 * and error counts, and optional error and warning lists whose items each carry a code and a
 * from/to context.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public abstract partial class ResponseBase
    {
        protected ResponseBase()
        {

        }

        /// <summary>
        /// Versions default to 1.0 and counts to 0, so these values remain when the JSON lacks the
        /// keys.
        /// </summary>
        [JsonProperty(PropertyName = "version_major")]
        public int VersionMajor { get; set; } = 1;

        [JsonProperty(PropertyName = "version_minor")]
        public int VersionMinor { get; set; } = 0;

        [JsonProperty(PropertyName = "warning_count")]
        public int WarningCount { get; set; } = 0;

        [JsonProperty(PropertyName = "error_count")]
        public int ErrorCount { get; set; } = 0;

        /// <summary>
        /// Errors List
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<Error> Errors { get; set; } = default;

        /// <summary>
        /// Warnings List
        /// </summary>
        [JsonProperty(PropertyName = "warnings")]
        public List<Warning> Warnings { get; set; } = default;


    }

    /// <summary>
    /// Error and Warning have identical fields; only their place in the response tells them apart.
    /// </summary>
    public class Error
    {
        public Error()
        {

        }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; } = default;

        [JsonProperty(PropertyName = "context")]
        public Context Context { get; set; } = default;

    }
    public class Warning
    {
        public Warning()
        {

        }
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; } = default;

        [JsonProperty(PropertyName = "context")]
        public Context Context { get; set; } = default;
    }

    public partial class Context
    {
        public Context()
        {

        }
        /// <summary>
        /// From and To are kept as raw strings with no parsing or checks here.
        /// </summary>
        [JsonProperty(PropertyName = "from")]
        public string From { get; set; } = default;

        [JsonProperty(PropertyName = "to")]
        public string To { get; set; } = default;
    }
}
