using IXLAVO.Integriti.DbObjects.Schematics;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// A point or size as the drawing view reads it: "x" and "y".
    /// </summary>
    public class VGVec2D
    {
        [JsonProperty("x")]
        public double X { get; set; }

        [JsonProperty("y")]
        public double Y { get; set; }

        public VGVec2D()
        {
        }

        public VGVec2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public VGVec2D(Vec2D vec) : this(vec.X, vec.Y)
        {
        }

        public static implicit operator Vec2D(VGVec2D vec)
        {
            return vec == null ? null : new Vec2D(vec.X, vec.Y);
        }
    }
}
