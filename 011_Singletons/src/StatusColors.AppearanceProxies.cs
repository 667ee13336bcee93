using System.Drawing;
using DevExpress.Utils;

// Call proxies of StatusColors.ApplyGradientAppearance: the two gradient colours of an appearance.
namespace Singletons
{
    internal static class SingletonHolder1062 { internal static Color Apply(AppearanceObject a) => a.BackColor; }
    internal static class SableCache { internal static void Apply(AppearanceObject a, Color c) => a.BackColor = c; }
    internal static class ProgressMarker130 { internal static Color Apply(AppearanceObject a) => a.BackColor2; }
    internal static class InstanceHolder1002 { internal static void Apply(AppearanceObject a, Color c) => a.BackColor2 = c; }
}
