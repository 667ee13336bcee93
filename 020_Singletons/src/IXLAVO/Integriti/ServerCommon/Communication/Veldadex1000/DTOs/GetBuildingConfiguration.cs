/*
 * Request and response pair for GET configuration: the request has no body, and the response lists
 * lift decks, doors, areas, terminals, actions, media types, company codes and features.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("GET", "configuration")]
    public class GetBuildingConfigurationRequest : RequestBase<GetBuildingConfigurationResponse>
    {
        public GetBuildingConfigurationRequest()
        {

        }

    }
    public class GetBuildingConfigurationResponse : ResponseBase
    {
        /// <summary>
        /// Each list stays null until deserialization finds its key.
        /// </summary>
        [JsonProperty(PropertyName = "lift_decks")]
        public List<LiftDeck> LiftDecks { get; set; } = default;

        [JsonProperty(PropertyName = "doors")]
        public List<Door> Doors { get; set; } = default;

        [JsonProperty(PropertyName = "areas")]
        public List<Area> Areas { get; set; } = default;

        [JsonProperty(PropertyName = "terminals")]
        public List<Terminal> Terminals { get; set; } = default;

        [JsonProperty(PropertyName = "actions")]
        public List<Action> Actions { get; set; } = default;

        /// <summary>
        /// Media types and company codes arrive as plain strings, not structured objects; a list
        /// stays null when the JSON omits its key.
        /// </summary>
        [JsonProperty(PropertyName = "media_types")]
        public List<string> MediaTypes { get; set; } = default;

        [JsonProperty(PropertyName = "company_codes")]
        public List<string> CompanyCodes { get; set; } = default;

        [JsonProperty(PropertyName = "features")]
        public List<Feature> Features { get; set; } = default;

    }
}
