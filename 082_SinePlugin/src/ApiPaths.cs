namespace SinePlugin
{
    /// <summary>
    /// The paths under the listen address that the visitor service calls; the last segment of each
    /// is the name of its <see cref="SineRequestType"/>, which the listener reads back.
    /// </summary>
    public static class ApiPaths
    {
        public const string ROOT_ENDPOINT = "";
        public const string VERIFY_ENDPOINT = nameof(SineRequestType.Verify) + "/";
        public const string PROVISION_ENDPOINT = nameof(SineRequestType.Provision) + "/";
        public const string MODIFY_ENDPOINT = nameof(SineRequestType.Modify) + "/";
    }
}
