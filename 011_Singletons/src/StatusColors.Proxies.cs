using System;
using System.Drawing;

// Call proxies of StatusColors: each stands for the one call its callers make.
namespace Singletons
{
    internal static class Holder006 { internal static byte Invoke(ref Color c) => c.R; }
    internal static class QuartzVault { internal static byte Invoke(ref Color c) => c.G; }
    internal static class Holder084 { internal static byte Invoke(ref Color c) => c.B; }
    internal static class InstanceHolder0612 { internal static byte Invoke(ref Color c) => c.A; }
    internal static class InstanceHolder0072 { internal static float Invoke(ref Color c) => c.GetBrightness(); }
    internal static class InstanceHolder130 { internal static bool Invoke(ref Color? c) => c.HasValue; }
    internal static class Holder069 { internal static Color Invoke(ref Color? c) => c.GetValueOrDefault(); }
    internal static class Holder066 { internal static int Invoke(int a, int b) => Math.Max(a, b); }
    internal static class VelvetCache { internal static int Invoke(int a, int b) => Math.Min(a, b); }
    internal static class Holder0852 { internal static double Invoke(double v) => Math.Abs(v); }
    internal static class Holder0082 { internal static Color Invoke(int red, int green, int blue) => Color.FromArgb(red, green, blue); }
    internal static class Holder1032 { internal static Color Invoke(int alpha, int red, int green, int blue) => Color.FromArgb(alpha, red, green, blue); }

    // Named colours: the callers say only "a colour"; the choice of each is ours.
    internal static class GarnetCatalog { internal static Color Invoke() => Color.Gray; }
    internal static class SingletonHolder20 { internal static Color Invoke() => Color.DarkGray; }
    internal static class Holder0022 { internal static Color Invoke() => Color.White; }
    internal static class Holder0712 { internal static Color Invoke() => Color.WhiteSmoke; }
    internal static class ProgressMarker059 { internal static Color Invoke() => Color.SteelBlue; }
    internal static class Holder0482 { internal static Color Invoke() => Color.LightSteelBlue; }
    internal static class Holder118 { internal static Color Invoke() => Color.Transparent; }
    internal static class SingletonHolder145 { internal static Color Invoke() => Color.Black; }
    internal static class Holder065 { internal static Color Invoke() => Color.White; }
    internal static class SingletonHolder1102 { internal static Color Invoke() => Color.Silver; }
    internal static class SingletonHolder025 { internal static Color Invoke() => Color.Gainsboro; }
    internal static class InstanceHolder098 { internal static Color Invoke() => Color.YellowGreen; }
    internal static class Holder0012 { internal static Color Invoke() => Color.Lime; }
    internal static class ProgressMarker076 { internal static Color Invoke() => Color.DimGray; }
    internal static class SingletonHolder46 { internal static Color Invoke() => Color.Olive; }
    internal static class ProgressMarker096 { internal static Color Invoke() => Color.Green; }
}
