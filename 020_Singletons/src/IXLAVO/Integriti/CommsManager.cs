namespace IXLAVO.Integriti
{
    /// <summary>
    /// Directory connection texts (DirectoryConnection.ComposeDistinguishedName): the ADSI LDAP
    /// scheme put before a domain, and the LDAPS port put after it when LDAPs is on.
    /// </summary>
    public static class CommsManager
    {
        public const string LdapPrefix = "LDAP://";
        public const string LdapsPrefix = ":636";
    }
}
