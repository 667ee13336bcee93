using IXLAVO.Util;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The shown name of a list or message action kind: the given name, translated.
    /// </summary>
    internal static class ActionTypeNameFormatter
    {
        public static string Format(string name)
        {
            return TS.Translate(name);
        }
    }
}
