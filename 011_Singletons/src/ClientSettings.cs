using System;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;

namespace Singletons
{
    /// <summary>
    /// Where and how the client connects and signs in; XML-serialised for a restarted client.
    /// </summary>
    public class ClientSettings
    {
        // Registry key and value names the saved settings are kept under.
        public const string RootRegistryHive = RegistryKeys.ClientSettingsPath;
        public const string Filename = "ConnectionSettings";
        public const string SavedFilename = "SavedConnectionSettings";

        public enum ConnectionMode { Default, Primary, Secondary }

        public ConnectionMode Mode { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string Domain { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UseWindowsAuthentication { get; set; }
        public bool UseOAuth { get; set; }
        public OAuthProviderInformation OAuth { get; set; }
        public Guid OAuthProviderId { get; set; }
        /// <summary>Whether GateKeeper (023) opens full screen after a login that was not made in the dialog.</summary>
        public bool Fullscreen { get; set; }
    }

    internal static class RegistryKeys
    {
        public const string ClientSettingsPath = @"Software\DorteVio\Integriti\Client";
    }
}
