/*
 * Wraps a nullable video session key and a stream URI string as simple JSON-shaped holders.
 */
using Newtonsoft.Json;

namespace HanwhaTechwinPlugin
{
    public class VideoSessionKey
    {
        public VideoSessionKey() { }
        public int? SessionKey { get; set; }
    }

    public class StreamURI
    {
        public StreamURI() { }
        public string URI { get; set; }
    }
}
