using System.Resources;

namespace Singletons
{
    /// <summary>The common layer's named texts (Strings.resx): each is read by its name from the assembly's Strings resource, which is not shipped, so a read stops with MissingManifestResourceException.</summary>
    internal static partial class Strings
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("IXLAVO.Integriti.ServerCommon.Strings", typeof(Strings).Assembly));

        internal static string GetString(string name) => ResourceManager.GetString(name);

        internal static string Api_ExInvalidSession => ResourceManager.GetString("Api_ExInvalidSession");
        internal static string Api_ExMustUseLocalLogic => ResourceManager.GetString("Api_ExMustUseLocalLogic");
        internal static string Api_ExThirdPartyCoreLogicDisabled => ResourceManager.GetString("Api_ExThirdPartyCoreLogicDisabled");
        internal static string Api_ExThirdPartyDisabled => ResourceManager.GetString("Api_ExThirdPartyDisabled");
        internal static string Api_LogInstanceCountHigh => ResourceManager.GetString("Api_LogInstanceCountHigh");
        internal static string Common_String => ResourceManager.GetString("Common_String");
        internal static string ApiError_2 => ResourceManager.GetString("ApiError_2");
        internal static string DatabaseSpecifiedFromUrlCannotBeUsedForInterfaceException => ResourceManager.GetString("DatabaseSpecifiedFromUrlCannotBeUsedForInterfaceException");
        internal static string ObjectTypeDoesNotContainPropertyException => ResourceManager.GetString("ObjectTypeDoesNotContainPropertyException");
        internal static string ObjectTypeNotFoundException => ResourceManager.GetString("ObjectTypeNotFoundException");
        internal static string ObjectTypePropertyNotAnArrayOrACollectionException => ResourceManager.GetString("ObjectTypePropertyNotAnArrayOrACollectionException");
        internal static string AccountVerificationFailedWithReasons => ResourceManager.GetString("AccountVerificationFailedWithReasons");
        internal static string CLOUD_CREDENTIAL_HID_USER_ALREADY_EXISTS => ResourceManager.GetString("CLOUD_CREDENTIAL_HID_USER_ALREADY_EXISTS");
        internal static string CLOUD_CREDENTIAL_HID_USER_DOES_NOT_EXIST => ResourceManager.GetString("CLOUD_CREDENTIAL_HID_USER_DOES_NOT_EXIST");
        internal static string CommunicationServiceDidntConnect => ResourceManager.GetString("CommunicationServiceDidntConnect");
        internal static string Connected => ResourceManager.GetString("Connected");
        internal static string Connecting => ResourceManager.GetString("Connecting");
        internal static string ListeningOnPort => ResourceManager.GetString("ListeningOnPort");
        internal static string Starting => ResourceManager.GetString("Starting");
        internal static string TcpClientConnectFailedFormat => ResourceManager.GetString("TcpClientConnectFailedFormat");
        internal static string ConnectionFailedWithReasons => ResourceManager.GetString("ConnectionFailedWithReasons");
        internal static string DisplayName => ResourceManager.GetString("DisplayName");
        internal static string DownloadCSV => ResourceManager.GetString("DownloadCSV");
        internal static string FAILED_PARSE_GUID => ResourceManager.GetString("FAILED_PARSE_GUID");
        internal static string False => ResourceManager.GetString("False");
        internal static string GuidReturnsMultipleResults => ResourceManager.GetString("GuidReturnsMultipleResults");
        internal static string IDS_SERVER_REPLY_LOADING_ROWS_PD => ResourceManager.GetString("IDS_SERVER_REPLY_LOADING_ROWS_PD");
        internal static string Info => ResourceManager.GetString("Info");
        internal static string LICENSE_AddAssignCloudCredentialNotEnabled => ResourceManager.GetString("LICENSE_AddAssignCloudCredentialNotEnabled");
        internal static string Name => ResourceManager.GetString("Name");
        internal static string NoDBObjectExistsInDatabaseForGuid => ResourceManager.GetString("NoDBObjectExistsInDatabaseForGuid");
        internal static string Permission => ResourceManager.GetString("Permission");
        internal static string Permissions_RecursiveGroupFound => ResourceManager.GetString("Permissions_RecursiveGroupFound");
        internal static string Plugin_SchindlerLift => ResourceManager.GetString("Plugin_SchindlerLift");
        internal static string SKY_MSG_SEND_FAIL => ResourceManager.GetString("SKY_MSG_SEND_FAIL");
        internal static string ThirdPartyOtherListUpdateFormat => ResourceManager.GetString("ThirdPartyOtherListUpdateFormat");
        internal static string True => ResourceManager.GetString("True");
        internal static string Types => ResourceManager.GetString("Types");
        internal static string _argName_id => ResourceManager.GetString("_argName_id");
        internal static string _cannotVerbAlert_FinalizedMessage => ResourceManager.GetString("_cannotVerbAlert_FinalizedMessage");
        internal static string _cannotVerbAlert_MissingMessage => ResourceManager.GetString("_cannotVerbAlert_MissingMessage");
        internal static string _checkAlertLock => ResourceManager.GetString("_checkAlertLock");
        internal static string _checkPermission_message => ResourceManager.GetString("_checkPermission_message");
        internal static string _claimAlertMessageDefault => ResourceManager.GetString("_claimAlertMessageDefault");
        internal static string _idArgMalformed => ResourceManager.GetString("_idArgMalformed");
        internal static string _insufficientPermissionToForceFinalize => ResourceManager.GetString("_insufficientPermissionToForceFinalize");
        internal static string _muteAlertMessageDefault => ResourceManager.GetString("_muteAlertMessageDefault");
        internal static string _space => ResourceManager.GetString("_space");
        internal static string _unClaimAlertMessageDefault => ResourceManager.GetString("_unClaimAlertMessageDefault");
        internal static string _unMuteAlertMessageDefault => ResourceManager.GetString("_unMuteAlertMessageDefault");
        internal static string _verb_claim => ResourceManager.GetString("_verb_claim");
        internal static string _verb_claimAndFinalize => ResourceManager.GetString("_verb_claimAndFinalize");
        internal static string _verb_finalize => ResourceManager.GetString("_verb_finalize");
        internal static string _verb_mute => ResourceManager.GetString("_verb_mute");
        internal static string _verb_unclaim => ResourceManager.GetString("_verb_unclaim");
        internal static string _verb_unmute => ResourceManager.GetString("_verb_unmute");
    }

    /// <summary>The REST API documentation's named texts (strings.resx), read by name like Strings; the resource is not shipped.</summary>
    internal static class strings
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("IXLAVO.Integriti.ServerCommon.strings", typeof(strings).Assembly));

        internal static string _API_Version_Doc_Page_Text => ResourceManager.GetString("_API_Version_Doc_Page_Text");
        internal static string _An_explanation_for_APIs_version_ => ResourceManager.GetString("_An_explanation_for_APIs_version_");
        internal static string _Api => ResourceManager.GetString("_Api");
        internal static string _Background_Image => ResourceManager.GetString("_Background_Image");
        internal static string _Example_Authentication => ResourceManager.GetString("_Example_Authentication");
        internal static string _For_detailed_documentation_on_the_integriti_api_please_visit => ResourceManager.GetString("_For_detailed_documentation_on_the_integriti_api_please_visit");
        internal static string _If_you_have_any_questions_please_contact_your_api_representative_on => ResourceManager.GetString("_If_you_have_any_questions_please_contact_your_api_representative_on");
        internal static string _The_most_useful_API_you_should_look_at_is_in_the_link_named_ => ResourceManager.GetString("_The_most_useful_API_you_should_look_at_is_in_the_link_named_");
        internal static string _This_API_allows_you_to_check_your_API_is_compatible_for_example => ResourceManager.GetString("_This_API_allows_you_to_check_your_API_is_compatible_for_example");
        internal static string _This_API_allows_you_to_manipulate_the_user_card_badges_virtually_on_the_users_mobile_device => ResourceManager.GetString("_This_API_allows_you_to_manipulate_the_user_card_badges_virtually_on_the_users_mobile_device");
        internal static string _This_API_allows_you_to_manipulate_users_within_Integriti_to_add_revoke_or_remove_access => ResourceManager.GetString("_This_API_allows_you_to_manipulate_users_within_Integriti_to_add_revoke_or_remove_access");
        internal static string _This_API_allows_you_to_manipulate_your_controllers_inputs_and_outputs_with_Integriti => ResourceManager.GetString("_This_API_allows_you_to_manipulate_your_controllers_inputs_and_outputs_with_Integriti");
        internal static string _This_API_allows_you_to_perform_basic_status_control_checks_like_opening_doors_and_checking_sensors => ResourceManager.GetString("_This_API_allows_you_to_perform_basic_status_control_checks_like_opening_doors_and_checking_sensors");
        internal static string _This_API_is_used_for_logging_in_and_out_of_Integriti => ResourceManager.GetString("_This_API_is_used_for_logging_in_and_out_of_Integriti");
        internal static string _Welcome_To_ => ResourceManager.GetString("_Welcome_To_");
    }
}
