using IXLAVO.Util;

namespace Singletons
{
    /// <summary>Translation of the REST API's named texts through <see cref="TS"/>, written as calls on the text (as 021's actions do).</summary>
    internal static class TranslateExtensions
    {
        internal static string Translate(this string format, params object[] parameters) => TS.TranslateFS(format, parameters);
    }
}
