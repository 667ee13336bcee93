/*
 * Holds optional display settings for vector graphics objects, each a three-level choice of off,
 * selected items only, or all. The enums carry description attributes and a description-based type
 * converter. The nullable fields are written to JSON under camel-case names.
 */
using System.ComponentModel;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics.Formats
{
    public class ApplicationFormat
    {
        /// <summary>
        /// Display tooltips for SVG objects
        /// </summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum ShowTooltips
        {
            [IRDescription("Off")]
            Off,
            [IRDescription("Selected Item/s Only")]
            Selected,
            [IRDescription("All")]
            All,
        }

        /// <summary>
        /// Null means unset, and NullValueHandling.Ignore leaves the key out of the JSON instead of
        /// writing null.
        /// </summary>
        [JsonProperty("showTooltip", NullValueHandling = NullValueHandling.Ignore)]
        public ShowTooltips? ShowTooltip;

        /// <summary>
        /// Display a highlighted Field of View for the object
        /// </summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum ShowFovs
        {
            [IRDescription("Off")]
            Off,
            [IRDescription("Selected Item/s Only")]
            Selected,
            [IRDescription("All")]
            All,
        }

        /// <summary>
        /// Same rule as ShowTooltip: a null value is omitted when serialized.
        /// </summary>
        [JsonProperty("showFov", NullValueHandling = NullValueHandling.Ignore)]
        public ShowFovs? ShowFov;

    }
}
