/*
 * A GET to api/My/Entities returns a list of EntityDto and a nullable AvailableCount. The SiteId
 * placeholder in the route matches the request's nullable SiteId property.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    [HttpRequestInfo("GET", "api/My/Entities/{SiteId}")]
    public class MyEntitiesRequest : RequestBase<MyEntitiesResponse>
    {
        public int? SiteId { get; set; }
    }

    public class MyEntitiesResponse : ResponseBase
    {
        public List<EntityDto> Entities { get; set; }
        public int? AvailableCount { get; set; }
    }
}
