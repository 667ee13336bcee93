/*
 * Request and response pair for GET languages; the request has no fields, and the response holds
 * the language list, which is null if the key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("GET", "languages")]
    public class GetLanguagesRequest : RequestBase<GetLanguagesResponse>
    {
        public GetLanguagesRequest()
        { }
    }

    public class GetLanguagesResponse : ResponseBase
    {
        [JsonProperty(PropertyName = "languages")]
        public List<Language> Languages { get; set; } = default;
    }
}
