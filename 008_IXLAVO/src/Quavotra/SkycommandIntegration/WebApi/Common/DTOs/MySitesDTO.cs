using IXLAVO.Quavotra.DbObjectDtos.Dto;
using System.Collections.Generic;

namespace IXLAVO.Quavotra.SkycommandIntegration.WebApi.Common.DTOs
{
    [HttpRequestInfo("GET", "api/My/Sites/{ParentSiteId}")]
    public class MySitesRequest : RequestBase<MySitesResponse>
    {
        public int ParentSiteId { get; set; }
    }

    public class MySitesResponse : ResponseBase
    {
        public List<NavigationGroupDto> Sites { get; set; }
    }
}
