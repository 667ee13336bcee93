using System.Drawing;
using DevExpress.Utils;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Colours shared by the lists and editors: status colours by intensity, warning, unlicensed,
    /// selection and multi-select edit colours.
    /// </summary>
    public static class RowColors
    {
        public static readonly Color DifferentValues = Color.FromArgb(255, 255, 192);
        public static readonly Color UnsavedChanges = Color.FromArgb(192, 255, 192);
        public static readonly Color SameValueColour = DifferentValues;
        public static readonly Color DifferentValueColour = UnsavedChanges;
        public static readonly Color MultiSelectNull = DifferentValues;
        public static readonly Color MultiSelectEdited = UnsavedChanges;

        // A light fore colour means a dark skin, where the darker variant of each colour is used.
        private static bool IsDark(Color foreColor)
        {
            return foreColor.GetBrightness() > 0.5f;
        }

        public static Color? GetStatusColor(StatusIntensity intensity, Color foreColor)
        {
            bool dark = IsDark(foreColor);
            switch (intensity)
            {
                case StatusIntensity.Blue:
                case StatusIntensity.Notice:
                    return dark ? Color.FromArgb(0, 64, 128) : Color.FromArgb(173, 216, 255);
                case StatusIntensity.Red:
                case StatusIntensity.Alarm:
                    return dark ? Color.FromArgb(140, 0, 0) : Color.FromArgb(255, 150, 150);
                case StatusIntensity.Green:
                case StatusIntensity.On:
                    return dark ? Color.FromArgb(0, 100, 0) : Color.FromArgb(150, 230, 150);
                case StatusIntensity.DimmedOn:
                    return dark ? Color.FromArgb(0, 60, 0) : Color.FromArgb(205, 240, 205);
                case StatusIntensity.Yellow:
                case StatusIntensity.Warning:
                    return dark ? Color.FromArgb(128, 110, 0) : Color.FromArgb(255, 240, 120);
                case StatusIntensity.Off:
                case StatusIntensity.Low:
                    return dark ? Color.FromArgb(70, 70, 70) : Color.FromArgb(215, 215, 215);
                case StatusIntensity.High:
                    return dark ? Color.FromArgb(150, 75, 0) : Color.FromArgb(255, 190, 110);
                case StatusIntensity.Fuscia:
                    return dark ? Color.FromArgb(128, 0, 100) : Color.FromArgb(255, 170, 235);
                default:
                    // Normal and None have no status colour.
                    return null;
            }
        }

        /// <summary>Progress fill colour: the strongest colour that still contrasts with the text.</summary>
        public static Color GetMostVibrantColor(Color foreColor)
        {
            return IsDark(foreColor) ? Color.FromArgb(0, 120, 215) : Color.FromArgb(0, 180, 255);
        }

        /// <summary>Text on a status colour: black on light skins, white on dark ones.</summary>
        public static void ApplyAppearance(AppearanceObject appearance)
        {
            appearance.ForeColor = IsDark(appearance.ForeColor) ? Color.White : Color.Black;
        }

        public static void SetFallBackColours(AppearanceObject appearance)
        {
            ApplyAppearance(appearance);
        }

        public static Color HighlightColour(bool selected)
        {
            return selected ? SystemColors.Highlight : SystemColors.Window;
        }

        public static Color NormalTextColour(bool selected)
        {
            return selected ? SystemColors.HighlightText : SystemColors.WindowText;
        }

        public static Color GetWarningBackColor(bool selected)
        {
            return selected ? Color.FromArgb(200, 120, 0) : Color.FromArgb(255, 220, 150);
        }

        public static Color GetWarningForeColor(bool selected)
        {
            return selected ? Color.White : Color.FromArgb(120, 50, 0);
        }

        public static Color GetUnlicensedBackColor(bool selected)
        {
            return selected ? Color.FromArgb(150, 150, 150) : Color.FromArgb(225, 225, 225);
        }
    }
}
