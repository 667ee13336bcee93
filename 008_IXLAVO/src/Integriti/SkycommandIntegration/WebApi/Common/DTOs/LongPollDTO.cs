/*
 * Shapes one long-poll round trip. The request holds four query parameter sets, each with its own
 * Enabled flag, plus a NoDelay switch. The response returns one list for each kind: reviews,
 * action status messages, entity states and entity changes.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    public class LongPollResponse : ResponseBase
    {
        public List<ReviewBaseDto> Reviews { get; set; }
        public List<SkycommandActionStatusMessageDto> InvokeActionStatusMessages { get; set; }
        public List<EntityStateDto> EntityStates { get; set; }
        public List<EntityChange> EntityChanges { get; set; }
    }

    [HttpRequestInfo("POST", "api/LongPoll/Update")]
    public class LongPollRequest : RequestBase<LongPollResponse>
    {
        public bool NoDelay { get; set; }

        public LiveReviewQueryParameters ReviewParams { get; set; }
        public LiveActionStatusQueryParameters ActionStatusParams { get; set; }
        public EntityStatesQueryParameters EntityStateParams { get; set; }
        public EntityQueryParameters EntityChangeParams { get; set; }
    }

    public class LiveReviewQueryParameters
    {
        /// <summary>
        /// TicksPerSecond is 10,000,000, so this is 10,000 ticks, which is one millisecond.
        /// </summary>
        public const long TimePrecision = TimeSpan.TicksPerSecond / 1000;

        public bool Enabled { get; set; }
        public Guid[] IdsExcluded { get; set; }
        public DateTime InsertedAfterUtc { get; set; }
    }

    public class LiveActionStatusQueryParameters
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// Has the same name and Guid type as OriginatorId on InvokeActionRequest.
        /// </summary>
        public Guid OriginatorId { get; set; }
    }

    public class EntityStatesQueryParameters
    {
        public bool Enabled { get; set; }
        public long[] EntityIds { get; set; }
        public long EntityStateRowVersion { get; set; }
    }
}
