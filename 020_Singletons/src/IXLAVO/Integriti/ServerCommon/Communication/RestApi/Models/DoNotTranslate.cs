namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    /// <summary>Marks a text of the REST API's replies (XML element names) as one that is never translated: it stays as it is.</summary>
    internal static class TranslationMarks
    {
        internal static string DoNotTranslate(this string text) => text;
    }
}
