namespace App.Schematics
{
    /// <summary>
    /// Keys of the site's software licence, as the server reports them.
    /// </summary>
    public static class LicenseKeys
    {
        /// <summary>The licence's product key (empty when no licence is loaded).</summary>
        public static string ProductKey => ClientContext.ClientSession.SoftwareLicenseInfo?.ProductKey ?? "";
    }
}
