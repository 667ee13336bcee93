/*
 * Request and response pair for a POST to person/set that carries a list of people; the response
 * adds nothing to the shared ResponseBase fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("POST", "person/set")]
    public class CreateOrUpdatePersonRequest : RequestBase<CreateOrUpdatePersonResponse>
    {
        [JsonProperty(PropertyName = "people")]
        public List<Person> People { get; set; } = default;
    }

    public class CreateOrUpdatePersonResponse : ResponseBase
    {

    }
}
