/*
 * Request and response pair for a POST to person/remove; the body has the same people-list shape
 * as the create-or-update request.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("POST", "person/remove")]
    public class DeletePersonRequest : RequestBase<DeletePersonResponse>
    {
        [JsonProperty(PropertyName = "people")]
        public List<Person> People { get; set; } = default;
    }

    public class DeletePersonResponse : ResponseBase
    {

    }
}
