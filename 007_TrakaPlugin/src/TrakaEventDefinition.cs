/*
 * Describes one Traka event type by its code, type and description, with the code held as text.
 */
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "TrakaEvent")]
public class TrakaEventDefinition
{
    public TrakaEventDefinition()
    {

    }

    public string EventCode { get; set; }

    public string EventType { get; set; }

    public string Description { get; set; }
}
