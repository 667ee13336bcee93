/*
 * Relative route strings shared by server and clients for the credential app, config app and ACS
 * APIs, plus the ACS device type enum.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public class MobileAccessCommonDefinitions
    {
        /// <summary>
        /// Grouped by caller (CredentialApp, ConfigApp, ACS), each value is a controller/action
        /// path with no leading slash.
        /// </summary>
        public const string CredentialApp_AcceptInvitationCode_Url = "CredentialApp/AcceptInvitationCode";
        public const string CredentialApp_GetValidCredentials_Url = "CredentialApp/GetValidCredentials";
        public const string CredentialApp_GetCredentialGraphicalBadge_Url = "CredentialApp/GetCredentialGraphicalBadge";

        public const string ConfigApp_Login_Url = "ConfigApp/Login";
        public const string ConfigApp_TotpEntered_Url = "ConfigApp/TotpEntered";
        public const string ConfigApp_GetPushAuthenResult_Url = "ConfigApp/GetPushAuthenResult";
        public const string ConfigApp_GetAuthenStatus_Url = "ConfigApp/GetAuthenStatus";
        public const string ConfigApp_DownloadSystems_Url = "ConfigApp/DownloadSystems";
        /// <summary>
        /// These three config app names lack the _Url suffix but hold the same kind of route
        /// string.
        /// </summary>
        public const string ConfigApp_DownloadInitialConfigData = "ConfigApp/DownloadInitialConfigData";
        public const string ConfigApp_DownloadConfigData = "ConfigApp/DownloadConfigData";
        public const string ConfigApp_DownloadConfigAppFirmware = "ConfigApp/DownloadConfigAppFirmware";

        public const string ACS_Login_Url = "ACS/Login";
        public const string ACS_GetAuthenStatus_Url = "ACS/GetAuthenStatus";
        /// <summary>
        /// Likewise these four ACS names lack the suffix yet hold the same kind of route string.
        /// </summary>
        public const string ACS_LinkAcsToCustomerSystem = "ACS/LinkAcsToCustomerSystem";
        public const string ACS_AcsRequestsSendingInvitations = "ACS/AcsRequestsSendingInvitations";
        public const string ACS_AcsSendsChangedCredentials = "ACS/AcsSendsChangedCredentials";
        public const string ACS_AcsRequestsAllCredentialsInCustomerSystem = "ACS/AcsRequestsAllCredentialsInCustomerSystem";
    }

    /// <summary>
    /// Explicit values start at 1, so default(ACSDeviceType), which is 0, matches no member.
    /// </summary>
    public enum ACSDeviceType
    {
        Inception = 1,
        IntegritiSW = 2,
        IntegritiIntegration = 3
    }
}
