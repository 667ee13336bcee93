/*
 * Enumerates the 29 event kinds the plugin knows. Each kind gets display text through
 * IRDescription and a Transitions value through AssociatedTransition. Several kinds share one
 * transition: the access, door and lock kinds, among others, all carry AccessGranted. The
 * transition alone therefore cannot tell which event occurred, and the enum member has to be kept
 * alongside it. The numeric values are set explicitly and do not follow the order of declaration,
 * so moving members around changes no value.
 */
using PluginSupport;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace BASIPPlugin
{
    /// <summary>
    /// The values cover every integer from 0 to 28 exactly once; device_booted is 0 and
    /// incorrect_login_api_call is 28. A new member needs 29 or higher to avoid taking an existing
    /// number. Enum.Parse and ToString work with the lowercase, underscored identifiers exactly as
    /// written, so renaming a member changes the text it parses from and formats to. Conversions
    /// through System.ComponentModel, such as in a property grid, use EnumDescriptionTypeConverter
    /// instead of the default enum converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BASIPEventTypes
    {
        /////<summary>
        ///// incoming_call  
        ///// </summary>
        [IRDescription("Incoming Call")]
        [AssociatedTransition(Transitions.LineRinging)]
        incoming_call = 4,

        /////<summary>
        ///// outgoing_call 
        ///// </summary>
        [IRDescription("Outgoing Call")]
        [AssociatedTransition(Transitions.LineActive)]
        outgoing_call = 5,

        ///// <summary>
        ///// outgoing_call_web
        ///// </summary>
        [IRDescription("Outgoing Call By Web")]
        [AssociatedTransition(Transitions.LineActive)]
        outgoing_call_web = 3,

        /////<summary>
        ///// successful_login_gui_settings 
        ///// </summary>
        [IRDescription("Successful Login By GUI Settings")]
        [AssociatedTransition(Transitions.SystemAuthenticationSuccessful)]
        successful_login_gui_settings = 1,

        /////<summary>
        ///// successful_login_api_call 
        ///// </summary>
        [IRDescription("Successful Login By API Call")]
        [AssociatedTransition(Transitions.SystemAuthenticationSuccessful)]
        successful_login_api_call = 13,

        /////<summary>
        ///// incorrect_login_gui_settings 
        ///// </summary>
        [IRDescription("Incorrect Login By GUI Settings")]
        [AssociatedTransition(Transitions.SystemAuthenticationSuccessful)]
        incorrect_login_gui_settings = 2,

        /////<summary>
        ///// incorrect_login_api_call 
        ///// </summary>
        [IRDescription("Incorrect Login Through API Call")]
        [AssociatedTransition(Transitions.SystemAuthenticationSuccessful)]
        incorrect_login_api_call = 28,

        /////<summary>
        ///// device_booted 
        ///// </summary>
        [IRDescription("Device Booted")]
        [AssociatedTransition(Transitions.FirmwareApplicationStarted)]
        device_booted = 0,

        /////<summary>
        ///// outgoing_call_missed 
        ///// </summary>
        [IRDescription("Missed Outgoing Call")]
        [AssociatedTransition(Transitions.AccessGranted)]
        outgoing_call_missed = 6,

        ///<summary>
        /// access_granted_by_master_code 
        /// </summary>
        [IRDescription("Access Granted By Master Code")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_granted_by_master_code = 7,

        ///<summary>
        /// access_granted_by_valid_identifier 
        /// </summary>
        [IRDescription("Access Granted By Valid Identifier")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_granted_by_valid_identifier = 8,

        ///// access_granted_by_valid_face_identifier 
        ///// </summary>
        [IRDescription("Access Granted By Valid Face Identifier")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_granted_by_valid_face_identifier = 11,

        /////<summary>
        ///// access_granted_by_api_call 
        ///// </summary>
        [IRDescription("Access Granted By API Call")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_granted_by_api_call = 9,

        /////<summary>
        ///// access_denied_by_remote_server_api_call 
        ///// </summary>
        [IRDescription("Access Denied By Remote Server API Call")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_denied_by_remote_server_api_call = 24,

        /////<summary>
        ///// access_granted_by_remote_server_api_call 
        ///// </summary>
        [IRDescription("Access Granted By Remote Server API Call")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_granted_by_remote_server_api_call = 10,

        /////<summary>
        ///// lock_was_opened_by_exit_btn 
        ///// </summary>
        [IRDescription("Lock Was Opened By Exit Button")]
        [AssociatedTransition(Transitions.AccessGranted)]
        lock_was_opened_by_exit_btn = 12,

        /////<summary>
        ///// lock_was_opened_by_free_access_button 
        ///// </summary>
        [IRDescription("Lock Opened By Free Access Button")]
        [AssociatedTransition(Transitions.AccessGranted)]
        lock_was_opened_by_free_access_button = 20,

        /////<summary>
        ///// access_denied_by_not_valid_input_code 
        ///// </summary>
        [IRDescription("Access Denied By Not Valid Input Code")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_denied_by_not_valid_input_code = 22,

        /////<summary>
        ///// access_denied_by_not_valid_face_identifier 
        ///// </summary>
        [IRDescription("Access Denied By Not Valid Face Identifier")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_denied_by_not_valid_face_identifier = 23,

        /////<summary>
        ///// access_denied_by_not_valid_identifier 
        ///// </summary>
        [IRDescription("Access Denied By Not Valid Identifier")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_denied_by_not_valid_identifier = 21,

        /////<summary>
        ///// access_denied_by_unknown_card 
        ///// </summary>
        [IRDescription("Access Denied By Unknown Card")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_denied_by_unknown_card = 25,

        /////<summary>
        ///// access_denied_by_unknown_qr 
        ///// </summary>
        [IRDescription("Access Denied By Unknown QR")]
        [AssociatedTransition(Transitions.AccessGranted)]
        access_denied_by_unknown_qr = 26,

        ///// <summary>
        ///// sip_registration_lost 
        ///// </summary>
        [IRDescription("SIP Registration Lost")]
        [AssociatedTransition(Transitions.AccessGranted)]
        sip_registration_lost = 14,

        ///<summary>
        /// door_was_not_closed_too_long
        /// </summary>
        [IRDescription("Door Was Open Too Long")]
        [AssociatedTransition(Transitions.DoorLeftOpen)]
        door_was_not_closed_too_long = 27,

        ///<summary>
        /// door_was_closed 
        /// </summary>
        [IRDescription("Door Closed")]
        [AssociatedTransition(Transitions.AccessGranted)]
        door_was_closed = 15,

        ///<summary>
        /// door_was_opened 
        /// </summary>
        [IRDescription("Door Opened")]
        [AssociatedTransition(Transitions.AccessGranted)]
        door_was_opened = 16,

        ///<summary>
        /// door_sensor_was_opened 
        /// </summary>
        [IRDescription("Door Sensor Opened")]
        [AssociatedTransition(Transitions.AccessGranted)]
        door_sensor_was_opened = 17,

        ///<summary>
        /// door_sensor_was_closed 
        /// </summary>
        [IRDescription("Door Sensor Closed")]
        [AssociatedTransition(Transitions.AccessGranted)]
        door_sensor_was_closed = 18,

        ///<summary>
        /// emergency_lock_is_opened 
        /// </summary>
        [IRDescription("Emergency Lock Is Opened")]
        [AssociatedTransition(Transitions.AccessGranted)]
        emergency_lock_is_opened = 19,
    }
}
