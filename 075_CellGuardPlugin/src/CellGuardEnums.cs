/*
 * Declares the message kinds and element kinds used by the plugin. Each MessageType member pairs a
 * display description with a MessageString text, and each ElementType member carries only a
 * description.
 */
using System.ComponentModel;
using CellGuardSupport;
using IXLAVO.Util.Translation;

namespace CellGuardPlugin
{
    [TypeConverter(typeof(EnumConverter))]
    public enum MessageType : int
    {
        [MessageString("")]
        [IRDescription("Unknown")]
        Unknown = 0,

        /// <summary>
        /// Only Unknown and Acknowledge have explicit values, and every later member takes the
        /// previous value plus one. So Connect is 2 and Key is 21, and inserting or reordering
        /// members shifts every number after that point.
        /// </summary>
        [IRDescription("Acknowledge")]
        [MessageString("ACK")]
        Acknowledge = 1,

        [MessageString("CONNECT")]
        [IRDescription("Connect")]
        Connect,

        [MessageString("READY")]
        [IRDescription("Ready")]
        Ready,

        [MessageString("STATE")]
        [IRDescription("State")]
        State,

        [MessageString("ON-LINE")]
        [IRDescription("Online")]
        Online,

        [MessageString("OFF-LINE")]
        [IRDescription("Offline")]
        Offline,

        [IRDescription("System Error")]
        [MessageString("_SYSTEM-ERROR")]
        SystemError,

        [MessageString("TRYING")]
        [IRDescription("Trying")]
        Trying,
        
        [MessageString("RESULT-STATUS")]
        [IRDescription("Result Status")]
        ResultStatus,

        [IRDescription("Disconnect")]
        [MessageString("DISCONNECT")]
        Disconnect,

        [IRDescription("Cancel")]
        [MessageString("CANCEL")]
        Cancel,

        [IRDescription("Off Hook")]
        [MessageString("OFF-HOOK")]
        OffHook,

        [MessageString("ON-HOOK")]
        [IRDescription("On Hook")]
        OnHook,

        [MessageString("TAMPER")]
        [IRDescription("Tamper")]
        Tamper,

        [IRDescription("Tamper Reset")]
        [MessageString("TAMPER-RESET")]
        TamperReset,

        [MessageString("ALARM")]
        [IRDescription("Alarm")]
        Alarm,

        [MessageString("ADMIT")]
        [IRDescription("Admit")]
        Admit,

        [IRDescription("Admit End")]
        [MessageString("ADMIT-END")]
        AdmitEnd,

        [IRDescription("Unattended")]
        [MessageString("UNATTENDED")]
        Unattended,

        [IRDescription("Attended")]
        [MessageString("ATTENDED")]
        Attended,

        [IRDescription("Key")]
        [MessageString("KEY")]
        Key,
    }

    [TypeConverter(typeof(EnumConverter))]
    public enum ElementType
    {
        /// <summary>
        /// No member has an explicit value, so Unknown is 0 (the enum default), NODE is 1 and CALL
        /// is 2. The descriptions differ from the names, with NODE shown as Staff Station and CALL
        /// as Intercom.
        /// </summary>
        [IRDescription("Unknown")]
        Unknown,

        [IRDescription("Staff Station")]
        NODE,

        [IRDescription("Intercom")]
        CALL
    }
}
