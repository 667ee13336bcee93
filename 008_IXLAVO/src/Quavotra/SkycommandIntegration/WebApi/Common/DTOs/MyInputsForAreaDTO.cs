using IXLAVO.Quavotra.DbObjectDtos.Dto;
using System.Collections.Generic;

namespace IXLAVO.Quavotra.SkycommandIntegration.WebApi.Common.DTOs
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
