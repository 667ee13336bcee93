using System.Collections.Generic;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// Animation of an element presenter, exchanged as JSON with the drawing view: its mode,
    /// transition, background shape and frames. Written from its callers in 047.
    /// </summary>
    public class AnimationFormat
    {
        [JsonProperty("animationMode", NullValueHandling = NullValueHandling.Ignore)]
        public string AnimationMode { get; set; }

        [JsonProperty("animationTransitionMode", NullValueHandling = NullValueHandling.Ignore)]
        public string AnimationTransitionMode { get; set; }

        [JsonProperty("shape", NullValueHandling = NullValueHandling.Ignore)]
        public string Shape { get; set; }

        [JsonProperty("animationFrames")]
        public List<AnimationFrame> AnimationFrameList { get; set; } = new List<AnimationFrame>();
    }

    /// <summary>
    /// One frame of an <see cref="AnimationFormat"/>; null members are left out.
    /// </summary>
    public class AnimationFrame
    {
        [JsonProperty("duration")]
        public uint Duration { get; set; }

        [JsonProperty("opacity", NullValueHandling = NullValueHandling.Ignore)]
        public float? Opacity { get; set; }

        [JsonProperty("strokeWidth", NullValueHandling = NullValueHandling.Ignore)]
        public int? StrokeWidth { get; set; }

        [JsonProperty("fillColor", NullValueHandling = NullValueHandling.Ignore)]
        public string FillColor { get; set; }

        [JsonProperty("strokeColor", NullValueHandling = NullValueHandling.Ignore)]
        public string StrokeColor { get; set; }

        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Size { get; set; }

        [JsonProperty("textOpacity", NullValueHandling = NullValueHandling.Ignore)]
        public float? TextOpacity { get; set; }

        [JsonProperty("textColor", NullValueHandling = NullValueHandling.Ignore)]
        public string TextColor { get; set; }
    }
}
