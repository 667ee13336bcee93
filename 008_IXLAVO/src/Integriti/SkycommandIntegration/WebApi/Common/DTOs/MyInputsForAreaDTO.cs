/*
 * A GET to api/My/InputsForArea takes a long AreaId, which has the same name as the route
 * placeholder, and returns an InputDto list.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    [HttpRequestInfo("GET", "api/My/InputsForArea/{AreaId}")]
    public class MyInputsForAreaRequest : RequestBase<MyInputsForAreaResponse>
    {
        public long AreaId { get; set; }
    }

    public class MyInputsForAreaResponse : ResponseBase
    {
        public List<InputDto> Inputs { get; set; }
    }
}
