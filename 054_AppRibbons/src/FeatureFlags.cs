using App.Mqtt;
using App.Schematics;
using IXLAVO.Util;
using Microsoft.Win32;
using Singletons;

namespace App.Ribbons
{
    /// <summary>
    /// The System Designer's modes: installer and PRO from the edition the server's licence names,
    /// the combined review button from the user's settings.
    /// </summary>
    internal static class FeatureFlags
    {
        private static SoftwareEdition Edition => ClientSession.Current.SoftwareLicenseInfo.GetProductType();

        /// <summary>An installer's commissioning licence: systems are saved to and opened from files.</summary>
        public static bool IsInstallerMode()
        {
            return EditionRules.GetEdition(Edition) == LicenseTier.CommissioningSoftware;
        }

        /// <summary>The licence ranks below Professional, so a PRO licence would permit more.</summary>
        public static bool IsPROModeAvailable()
        {
            return !EditionRules.IsAtLeastMidTier(Edition);
        }

        /// <summary>A missing registry value is written as 0, which keeps the separate review buttons.</summary>
        public static bool IsCombinedReviewEnabled()
        {
            return (int)RegistryHelper.GetValueSetDefault(Registry.CurrentUser, RegistryKeys.SettingsKey, RegistryKeys.CombinedReview, 0) != 0;
        }

        /// <summary>Closes every panel, so the window starts with no panels until a layout is applied.</summary>
        public static void ResetToBlankLayout()
        {
            ReviewDockingLayout.Instance.CloseAllPanels();
        }

        /// <summary>The backup set's description: the system's details and who saved it, one "name=value" line each.</summary>
        public static string AddBackupExtendedProperties(string systemName, string clientCode, string systemNotes, string operatorName)
        {
            return string.Join("\n",
                "SystemName=" + systemName,
                "ClientCode=" + clientCode,
                "SystemNotes=" + systemNotes,
                "Operator=" + operatorName);
        }
    }
}
