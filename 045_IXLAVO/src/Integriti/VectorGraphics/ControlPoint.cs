/*
 * Pairs two 2D vectors, position and location, and serializes them under lowercase JSON names; a
 * null vector is omitted from the output.
 */
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class ControlPoint
    {
        [JsonProperty("position", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Position;

        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Location;

        public ControlPoint(VGVec2D position, VGVec2D location)
        {
            Position = position;
            Location = location;
        }
    }
}
