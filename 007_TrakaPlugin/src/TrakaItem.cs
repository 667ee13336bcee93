/*
 * Traka item entity linking a fob key and an item type key.
 */
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "Item")]
public class TrakaItem : TrakaPostableEntity
{
    public TrakaItem()
    {

    }

    public string FobPrimaryKey { get; set; }

    public string ItemTypeKey { get; set; }
}
