/*
 * Carries the body of a POST to api/Action/Invoke. The request names the action kind, the target
 * entity, the originator, an optional qualifier that can be inverted, the assert and de-assert
 * predicates, an edge type and a timer in milliseconds. The reply carries a single Guid.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using System;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    public class InvokeActionResposne : ResponseBase
    {
        public Guid Id { get; set; }
    }

    /// <summary>
    /// The generic argument ties this request to InvokeActionResposne as its reply type.
    /// </summary>
    [HttpRequestInfo("POST", "api/Action/Invoke")]
    public class InvokeActionRequest : RequestBase<InvokeActionResposne>
    {
        public ActionType ActionType { get; set; }
        public DoorActionGenre Genre { get; set; }
        public AreaActionTypes AreaActionType { get; set; }

        public Guid OriginatorId { get; set; }
        public long EntityId { get; set; }
        public Guid? QualifierGID { get; set; }
        public bool InvertQualifier { get; set; }

        public ActionPredicate OnAssert { get; set; }
        public ActionPredicate OnDeAssert { get; set; }

        public ActionEdgeType ActionEdgeType { get; set; }
        public int TimerMs { get; set; }
    }
}
