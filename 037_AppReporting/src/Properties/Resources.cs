using System.Resources;

namespace IR.Properties
{
    /// <summary>The application server's named texts (Resources.resx), read by name in the scheme of 020's Strings: the resource is not shipped, so a read stops with MissingManifestResourceException.</summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("IR.Properties.Resources", typeof(Resources).Assembly));

        internal static string ClientApi_NotifyClientControlMessageReceived_EventError => ResourceManager.GetString("ClientApi_NotifyClientControlMessageReceived_EventError");
        internal static string ClientApi_LoginWeb_NewWIConnection => ResourceManager.GetString("ClientApi_LoginWeb_NewWIConnection");
        internal static string Login_LogFailure => ResourceManager.GetString("Login_LogFailure");
        internal static string Login_PasswordExpired_BadCredentials => ResourceManager.GetString("Login_PasswordExpired_BadCredentials");
        internal static string Login_AccountRestricted => ResourceManager.GetString("Login_AccountRestricted");
        internal static string Login_MaximumWebClientConnectionsExceeded => ResourceManager.GetString("Login_MaximumWebClientConnectionsExceeded");
        internal static string Login_SuccessfulLogin => ResourceManager.GetString("Login_SuccessfulLogin");
        internal static string Login_LogSuccess => ResourceManager.GetString("Login_LogSuccess");
        internal static string ChangeOperatorPassword_InvalidSecurityCode => ResourceManager.GetString("ChangeOperatorPassword_InvalidSecurityCode");
        internal static string ChangeOperatorPassword_NewPasswordCannotBeSameasCurrent => ResourceManager.GetString("ChangeOperatorPassword_NewPasswordCannotBeSameasCurrent");
        internal static string App_LicensingException_ThisApplicationIsNoLongerLicensedToUseTheServer => ResourceManager.GetString("App_LicensingException_ThisApplicationIsNoLongerLicensedToUseTheServer");
    }
}
