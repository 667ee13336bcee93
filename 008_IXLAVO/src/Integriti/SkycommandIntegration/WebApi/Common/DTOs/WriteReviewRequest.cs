/*
 * Request sent by POST to api/Reviews/Write, carrying a review message, transition, level and up
 * to five optional entity IDs.
 */
using System;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    [HttpRequestInfo("POST", "api/Reviews/Write")]
    public class WriteReviewRequest : RequestBase<WriteReviewResponse>
    {
        /// <summary>
        /// Set to UTC when the object is constructed, not when it is sent; assign it to record
        /// another moment.
        /// </summary>
        public DateTimeOffset TimeGenerated { get; set; } = DateTimeOffset.UtcNow;
        public string Message { get; set; }
        public IXLAVO.Integriti.DbObjectDtos.Dto.ReviewBaseDto.Transitions Transition { get; set; }
        public IXLAVO.Integriti.DbObjectDtos.Dto.ReviewBaseDto.Levels Level { get; set; }
        /// <summary>
        /// Nullable, so a slot that is not used stays null rather than 0.
        /// </summary>
        public long? Entity_1_ID { get; set; }
        public long? Entity_2_ID { get; set; }
        public long? Entity_3_ID { get; set; }
        public long? Entity_4_ID { get; set; }
        public long? Entity_5_ID { get; set; }
    }
}
