// Stand-in for the plug-in's resources, which are not in the source: the logo is a blank placeholder icon
// (the description saves it to a stream and returns it as the product logo).
using System.Drawing;

namespace SaltoPlugin.Properties
{
    internal static class Resources
    {
        internal static Icon ProductLogo { get; } = Icon.FromHandle(new Bitmap(64, 64).GetHicon());
    }
}
