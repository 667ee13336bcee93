namespace GuardRfidPlugin
{
    /// <summary>
    /// The plug-in's fixed texts, written from their names: messages, and the start of the
    /// gateway's error text for an unknown user name (which nothing in the source gives).
    /// </summary>
    internal static class ConstantText
    {
        internal const string GuardRfidPluginName = GuardRfidPluginDescription.INTEGRATION_NAME;
        internal const string ConnectionStringCannotBeNullOrEmpty = "The server address cannot be empty.";
        internal const string InvalidUserName = "Invalid user name";
        internal const string InvalidUserNameOrPassword = "Invalid user name or password.";
        internal const string PageTagCommandSuccessLogMessage = "Paging tag ";
    }

    /// <summary>
    /// The web gateway's path: the login form, the XML requests and the closing login all post
    /// to it; the event stream is a file under the same folder.
    /// </summary>
    internal static class UrlPaths
    {
        internal const string Login = "PGWebXMLGateway/";
    }
}
