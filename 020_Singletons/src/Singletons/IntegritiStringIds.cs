namespace Singletons
{
    /// <summary>
    /// Reader of the hidden strings that WebServiceListener names by number: the same table as
    /// ResourceStrings, numbered 3,000,000 higher (its security warning reads 3153126/3153217,
    /// where SmartPhoneXmlService's same warning reads 153126/153217).
    /// </summary>
    internal static class IntegritiStringIds
    {
        internal static string ToIntegritiStringId(this int id) => ResourceStrings.FromMilliseconds(id - 3000000);

        internal static string FormatSmart(this string format, params object[] args) => string.Format(format, args);
    }
}
