/*
 * Maps a paged JSON reply into a status string, a payload of type T, and paging metadata.
 */
using Newtonsoft.Json;

namespace Duo
{
  /// <summary>
  /// https://duo.com/docs/adminapi#paging-objects
  /// </summary>
  public class DuoPagingResponse<T>
  {
    [JsonProperty("stat")]
    public string Stat { get; set; }
    [JsonProperty("response")]
    public T Response { get; set; }
    [JsonProperty("metadata")]
    public DuoPagingMetadata Metadata { get; set; }
  }

  public class DuoPagingMetadata
  {
    /// <summary>
    /// Nullable: an absent next_offset becomes null, not 0.
    /// </summary>
    [JsonProperty("next_offset")]
    public int? NextOffset { get; set; }
  }
}
