/*
 * Holds the persisted lockout, evidence vault and Card+PIN settings of SystemSettings, along with
 * rules that apply to the whole object. The ORM maps each [Column] property directly, except
 * KeepEvidenceTime, which it stores through a tick count. Preconstructor sets the defaults for a
 * new object. ValidateBeforeSave refuses to save unless at least one authentication module is
 * enabled. IsPropertyVisible lets an editor hide a setting while the setting it depends on turns
 * that feature off.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SystemSettings : DBObject, IDynamicPropertyVisibility
    {
        #region Operator

        #region Lockout Settings

        /// <summary>
        /// Per-operator lockout length, which applies once PerOperatorFailuresBeforeLockout is
        /// reached. IsPropertyVisible hides it while that count is 0.
        /// </summary>
        [IRDisplayName("Operator Lockout (mins)")]
        [IRCategory("Lockout Settings")]
        [IRDescription("The number of minutes a specific Operators account is locked out for after too many failed login attempts.")]
        [Column]
        public int PerOperatorLockoutDurationMins { get; set; }

        [IRDisplayName("Operator Lockout Number of Attempts")]
        [IRCategory("Lockout Settings")]
        [IRDescription("The number of failed logins before the operators account locked out for the configured duration.\nA setting of 0 disables this feature.")]
        [Column]
        public int PerOperatorFailuresBeforeLockout { get; set; }

        /// <summary>
        /// Server-wide lockout length, which applies once NumLoginAttempts is reached.
        /// IsPropertyVisible hides it while NumLoginAttempts is 0.
        /// </summary>
        [IRDisplayName("Server Lockout (mins)")]
        [IRCategory("Lockout Settings")]
        [IRDescription("The number of minutes to lockout Operators from logging into the server after the selected number of login attempts. " +
            "While the server is locked out, no Operator will be able to log onto the server.")]
        [Column]
        public int OperatorLockoutTimeMins { get; set; }

        [IRDisplayName("Server Lockout Number of Attempts")]
        [IRCategory("Lockout Settings")]
        [IRDescription("The number of failed logins (for any operator) before the entire server is locked out (for the configured duration).\n" +
            "NOTE: This is a global setting for any failed login attempts to the entire server. \nA setting of 0 disables this feature.")]
        [Column]
        public int NumLoginAttempts { get; set; }
        #endregion Lockout Settings
        #endregion Operator

        #region Server
        #region Evidence Vault

        [IRDisplayName("Evidence Vault Path")]
        [IRCategory("Evidence Vault")]
        [IRDescription("Evidence is stored in this path.  This should be a UNC that all Servers have read / write access to.")]
        [Column]
        public string EvidenceVaultPath { get; set; }


        /// <summary>
        /// Raw storage for KeepEvidenceTime. It has no display attributes, so editors work with the
        /// TimeSpan property instead.
        /// </summary>
        [Column]
        public  long KeepEvidenceTimeTicks { get; set; }

        /// <summary>
        /// Not a column itself. PersistedProperty ties it to KeepEvidenceTimeTicks, and the
        /// TimeEditor limits the range an operator can enter. For example, the 60-day default
        /// becomes 60 × 864,000,000,000 = 51,840,000,000,000 ticks.
        /// </summary>
        [IRDisplayName("Evidence Retention Time")]
        [IRCategory("Evidence Vault")]
        [IRDescription("By Default, new evidence will be stored for this amount of time.  If set to Zero, no evidence will be deleted.")]
        [PersistedProperty("KeepEvidenceTimeTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 31556952000L, EditMask = "dd 'days,' hh 'hours'")]
        public TimeSpan KeepEvidenceTime
        {
            get
            {
                // Ticks are TimeSpan's own unit, so the value makes an exact round trip through
                // the long column.
                return TimeSpan.FromTicks(KeepEvidenceTimeTicks);
            }
            set
            {
                KeepEvidenceTimeTicks = value.Ticks;
            }
        }
        #endregion Evidence Vault
        #endregion Server

        #region Controller
        /// <summary>
        /// The Card+PIN settings form the controller part of the "Lockout Settings" category.
        /// Unlike the operator lockout fields, they have no entry in IsPropertyVisible, so they are
        /// always shown.
        /// </summary>
        [IRCategory("Lockout Settings"), IRDisplayName("Card+PIN Mismatch Attempts"), IRDescription("After this number if incorrect PINs (within the configured time), the card will be deactivated for the configured number of minutes.")]
        [Column]
        public int CardPinMismatchAttempts { get; set; }

        [Column]
        [IRDisplayName("Card+PIN Mismatch Timeout Minutes")]
        [IRDescription("")]
        [IRCategory("Lockout Settings")]
        public int CardPinMismatchTimeoutMinutes { get; set; }

        [Column]
        [IRDisplayName("Card+PIN Mismatch Deactivate Minutes")]
        [IRDescription("")]
        [IRCategory("Lockout Settings")]
        public int CardPinMismatchDeactivateMinutes { get; set; }
        #endregion Controller


        #region Overrides of IRecordObject
        /// <summary>
        /// Runs the base checks first, then throws a plain Exception when all three authentication
        /// flags are false, so the object is never saved with no way to log in.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
            if(!EnableBuiltInAuthentication && !EnableADAuthentication && !EnableOAuthAuthentication)
            {
                throw new Exception("Invalid Configuration: Please enable at least one Authentication Module");
            }
        }

        #endregion

        #region Overrides of DBObject
        /// <summary>
        /// The base runs first, then the defaults are applied. KeepEvidenceTime goes through its
        /// property so the tick column is filled. EnableBuiltInAuthentication starts true, so a new
        /// object passes ValidateBeforeSave without further changes.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            
            HealthMonitorSettings = new HealthMonitorSettings();
            UserMessageViaSMS = true;
            UserMessageViaEmail = true;
            KeepEvidenceTime = TimeSpan.FromDays(60);
            EnableBuiltInAuthentication = true;
            NavTreeSortingOption = NavigationTreeSortingOption.Alphabetical;
            ControllerServerLoadBalancing = 10;
        }
        #endregion
        /// <summary>
        /// Returns whether the named property should be shown, based on the current values of the
        /// other settings. Any name not listed, including unknown ones, falls through to true.
        /// </summary>
        public  bool IsPropertyVisible(string propertyName)
        {
            switch(propertyName)
            {
                case nameof(TwoFactorDuoAdminIKey):
                case nameof(TwoFactorDuoAdminSKey):
                case nameof(TwoFactorDuoAuthIKey):
                case nameof(TwoFactorDuoAuthSKey):
                case nameof(TwoFactorDuoHost):
                    // HasFlag checks the Duo bit only, so the Duo fields stay visible when other
                    // two-factor modes are combined with Duo.
                    return TwoFactorAuthMode.HasFlag(TwoFactorAuthMode.Duo);
                case nameof(UserMessageEmailSender):
                    return UserMessageViaEmail;
                case nameof(UserMessageSMSSender):
                    return UserMessageViaSMS;
                case nameof(AuthenticationSSO):
                case nameof(UseUserCredentialsToConnectToExtraDomains):
                    // SSO and extra-domain credential options only apply to Active Directory
                    // logins.
                    return EnableADAuthentication;
                case nameof(OperatorLockoutTimeMins):
                    // A value of 0 disables the lockout feature, so its duration is hidden rather
                    // than shown as a value that has no effect.
                    return NumLoginAttempts > 0;
                case nameof(PerOperatorLockoutDurationMins):
                    return PerOperatorFailuresBeforeLockout > 0;
                default:
                    return true;
            }
            
        }
        #region Pairing Controllers to ACU Code
        /// <summary>
        /// Persisted Guid for pairing controllers. It is not set in Preconstructor, so a new object
        /// starts with Guid.Empty.
        /// </summary>
        [Column]
        public Guid ControllerPairingCode { get; set; }

        #endregion Pairing Controllers to ACU Code

        /// <summary>
        /// These private accessor pairs read and write their backing fields directly, with no
        /// validation or conversion.
        /// </summary>
        private bool GetBuiltInAuthFlag()
        {
            return builtInAuthEnabled;
        }

        private void SetBuiltInAuthFlag(bool value)
        {
            builtInAuthEnabled = value;
        }

        private bool GetAdAuthFlag()
        {
            return adAuthEnabled;
        }

        private void SetAdAuthFlag(bool value)
        {
            adAuthEnabled = value;
        }

        private bool GetOAuthFlag()
        {
            return oAuthFlag;
        }

        private void SetOAuthFlag(bool value)
        {
            oAuthFlag = value;
        }

        /// <summary>
        /// Returns the list reference itself, so a caller that changes the list changes the
        /// settings object's own list.
        /// </summary>
        private List<ExternalAuthenticationProvider> GetExternalProviders()
        {
            return externalProviderList;
        }

        private void SetExternalProviders(List<ExternalAuthenticationProvider> value)
        {
            externalProviderList = value;
        }

        private bool GetSsoFlag()
        {
            return ssoFlag;
        }

        private void SetSsoFlag(bool value)
        {
            ssoFlag = value;
        }

        private bool GetExtraDomainCredentialsFlag()
        {
            return extraDomainCredentialsEnabled;
        }
    }
}
