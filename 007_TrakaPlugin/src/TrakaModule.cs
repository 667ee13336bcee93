/*
 * Registration record for a Traka module: its identity fields, whether it wants events or log
 * messages, and the callback URL, content type and headers used to deliver them. RawJsonEnvelope
 * and Commands are untyped objects that hold whatever JSON arrives.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "Module")]
public class TrakaModule
{
    public TrakaModule()
    {

    }

    public string Name { get; set; }

    public bool RegisterForLogMessages { get; set; }

    public bool RegisterForEvents { get; set; }

    public string CallbackContentType { get; set; }

    public string EventCallbackUrl { get; set; }

    public string Version { get; set; }

    public string Key { get; set; }

    public string Type { get; set; }

    public object RawJsonEnvelope { get; set; }

    public object Commands { get; set; }

    [JsonProperty(PropertyName = "CustomHeaders")]
    public List<TrakaCustomHeader> CustomHeaders { get; set; }
}
