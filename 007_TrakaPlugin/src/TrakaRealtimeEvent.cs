/*
 * Realtime Traka event; the JSON field Description lands in EventDescription, and a missing
 * Timestamp stays DateTime.MinValue because it is not nullable.
 */
using System;
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "RealtimeEvent")]
public class TrakaRealtimeEvent : TrakaEventBase
{
    public TrakaRealtimeEvent()
    {

    }

    [JsonProperty(PropertyName = "Description")]
    public string EventDescription { get; set; }

    public DateTime Timestamp { get; set; }

    public string LastCabinetSystemId { get; set; }

    public string CabinetSystemName { get; set; }

    public int? Status { get; set; }
}
