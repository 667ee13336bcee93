/*
 * A GET to api/My/Sites takes an int ParentSiteId, which has the same name as the route
 * placeholder, and returns a list of NavigationGroupDto as Sites.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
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
