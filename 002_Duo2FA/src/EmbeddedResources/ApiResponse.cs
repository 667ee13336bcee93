/*
 * Holds a JSON reply envelope read by Newtonsoft.Json: a status string and a payload of type T,
 * plus code, message and message detail fields, each a plain backing field behind a property whose
 * attribute fixes its JSON key.
 */
namespace EmbeddedResources
{
  class ApiResponse<T>
  {
    private string stat;
    [Newtonsoft.Json.JsonProperty("stat")]
    public string Stat
    {
      get
      {
        return stat;
      }

      set
      {
        stat = value;
      }
    }

    private T response;
    [Newtonsoft.Json.JsonProperty("response")]
    public T Response
    {
      get
      {
        return response;
      }

      set
      {
        response = value;
      }
    }

    /// <summary>
    /// Nullable so a reply without a code leaves it null instead of 0.
    /// </summary>
    private int? code;
    [Newtonsoft.Json.JsonProperty("code")]
    public int? Code
    {
      get
      {
        return code;
      }

      set
      {
        code = value;
      }
    }

    private string message;
    [Newtonsoft.Json.JsonProperty("message")]
    public string Message
    {
      get
      {
        return message;
      }

      set
      {
        message = value;
      }
    }

    private string messageDetail;
    [Newtonsoft.Json.JsonProperty("message_detail")]
    public string MessageDetail
    {
      get
      {
        return messageDetail;
      }

      set
      {
        messageDetail = value;
      }
    }
  }
}
