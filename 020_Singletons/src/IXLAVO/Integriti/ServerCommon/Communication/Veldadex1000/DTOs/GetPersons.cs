/*
 * Request and response pair for GET person/all, which returns every person as a list; a POST to
 * the same path belongs to OverwriteAllPersonsRequest.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("GET", "person/all")]
    public class GetPersonsRequest : RequestBase<GetPersonsResponse>
    {
        public GetPersonsRequest()
        { }
    }

    public class GetPersonsResponse : ResponseBase
    {
        [JsonProperty(PropertyName = "people")]
        public List<Person> People { get; set; } = default;
    }
}
