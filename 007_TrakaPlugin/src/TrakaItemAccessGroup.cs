/*
 * Item access group entity from Traka with a description and an active flag.
 */
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "ItemAccessGroup")]
public class TrakaItemAccessGroup : TrakaPostableEntity
{
    public TrakaItemAccessGroup()
    {

    }

    public string Description { get; set; }

    public bool ActiveFlag { get; set; }
}
