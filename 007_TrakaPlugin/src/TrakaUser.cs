/*
 * User record for Traka, holding names, keypad, card and PIN credentials, an active window from
 * ActiveDate to ExpiryDate, and the regions and item access groups it may use. Both lists start
 * empty, so a new user serializes with empty arrays and DistinctRegionsString gives an empty
 * string until regions are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TrakaPlugin;

[JsonObject(Title = "User")]
public class TrakaUser : TrakaPostableEntity
{
    public TrakaUser()
    {

    }

    public string Forename { get; set; }

    public string Surname { get; set; }

    public string KeypadId { get; set; }

    public string CardId { get; set; }

    public string Pin { get; set; }

    public bool AllRegions { get; set; }

    public bool ActiveFlag { get; set; }

    public DateTime ActiveDate { get; set; }

    public DateTime ExpiryDate { get; set; }
        
    public List<TrakaRegion> Regions { get; set; } = new List<TrakaRegion>();

    public List<TrakaItemAccessGroup> ItemAccessGroups { get; set; } = new List<TrakaItemAccessGroup>();

    /// <summary>
    /// The keys of the user's regions, each once, for log lines; not sent.
    /// </summary>
    [JsonIgnore]
    public string DistinctRegionsString => string.Join(", ", Regions.Select(r => r.PrimaryKey).Distinct());
}
