using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util.FormatString;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Fills a name template for one device: "{Device Name}" becomes the device's name, the other
    /// tokens are filled from the context.
    /// </summary>
    internal static class FormatThisExtensions
    {
        public static string FormatThis(this string format, ContextBase context, string deviceName)
        {
            return new FormatStringConverter(context, format.Replace("{Device Name}", deviceName)).GetValue();
        }
    }
}
