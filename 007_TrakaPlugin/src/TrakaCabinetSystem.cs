/*
 * Cabinet system entity from Traka, adding a description to the shared entity fields.
 */
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "CabinetSystem")]
public class TrakaCabinetSystem : TrakaEntity
{
    public TrakaCabinetSystem()
    {

    }

    public string Description { get; set; }
}
