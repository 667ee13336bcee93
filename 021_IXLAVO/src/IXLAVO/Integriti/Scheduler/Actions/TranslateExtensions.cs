using IXLAVO.Util;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Translation of the actions' literal texts through <see cref="TS"/>, written as calls on the text.
    /// </summary>
    internal static class TranslateExtensions
    {
        public static string Translate(this string text)
        {
            return TS.Translate(text);
        }

        public static string Translate(this string format, params object[] parameters)
        {
            return TS.TranslateFS(format, parameters);
        }
    }
}
