namespace Singletons
{
    internal static partial class Resources
    {
        // The documentation's query section (DocController.GenerateMethodQueryContent): its heading,
        // then each description in this format.
        internal const string QueryParamsDefined = "<b>Query parameters</b><br/>";
        internal const string QueryParamDescription = "{0}<br/>";
    }
}
