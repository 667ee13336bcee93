using IXLAVO.Quavotra.DbObjectDtos.Dto;
using System.Collections.Generic;

namespace IXLAVO.Quavotra.SkycommandIntegration.WebApi.Common.DTOs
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
