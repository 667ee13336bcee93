/*
 * Event recorded by Traka while offline, adding keys for the event, system and fob plus nullable
 * fault, alarm and door-status values.
 */
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "OfflineEvent")]
public class TrakaOfflineEvent : TrakaEventBase
{
    public TrakaOfflineEvent()
    {

    }

    public string PrimaryKey { get; set; }

    public string SystemPrimaryKey { get; set; }

    public string IFobPrimaryKey { get; set; }

    public int? FaultNumber { get; set; }

    public bool? Alarm { get; set; }

    public bool? DoorStatus { get; set; }
}
