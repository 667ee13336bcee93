using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Translation of the client's literal texts through <see cref="TS"/>, written as calls on the text.
    /// </summary>
    public static class TranslateExtensions
    {
        public static string Translate(this string text)
        {
            return TS.Translate(text);
        }

        public static string TranslateFS(this string format, params object[] parameters)
        {
            return TS.TranslateFS(format, parameters);
        }
    }
}
