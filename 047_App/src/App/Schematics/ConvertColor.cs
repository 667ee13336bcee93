using System.Drawing;
using System.Globalization;

namespace App.Schematics
{
    /// <summary>
    /// Converts colours to the CSS form the map browser reads.
    /// </summary>
    public static class ConvertColor
    {
        /// <summary>Gives "rgba(r,g,b,a)" with the alpha as a fraction of 1.</summary>
        public static string ToRGBA(Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", color.R, color.G, color.B, System.Math.Round(color.A / 255.0, 3));
        }
    }
}
