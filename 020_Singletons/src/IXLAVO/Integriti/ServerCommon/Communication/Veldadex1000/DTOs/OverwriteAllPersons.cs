/*
 * Request and response pair for a POST to person/all that sends a full people list; the path
 * matches the GET in GetPersonsRequest.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("POST", "person/all")]
    public class OverwriteAllPersonsRequest : RequestBase<OverwriteAllPersonsResponse>
    {
        [JsonProperty(PropertyName = "people")]
        public List<Person> People { get; set; } = default;
    }

    public class OverwriteAllPersonsResponse : ResponseBase
    {
    }
}
