/*
 * Region entity from Traka, adding a description to the entity fields.
 */
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "Region")]
public class TrakaRegion : TrakaEntity
{
    public TrakaRegion()
    {

    }

    public string Description { get; set; }
}
