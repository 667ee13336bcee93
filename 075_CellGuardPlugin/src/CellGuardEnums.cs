using System.ComponentModel;
using CellGuardSupport;

namespace CellGuardPlugin
{
    /// <summary>
    /// Members after Acknowledge take implicit values counting up from 1, so inserting or
    /// reordering a member renumbers every later one.
    /// </summary>
    [TypeConverter(typeof(EnumNameConverter))]
    public enum MessageType : int
    {
        /// <summary>
        /// Unknown has an empty wire text, so it is the member an incoming message maps to when no
        /// other text matches, provided lookup compares exact strings.
        /// </summary>
        [MessageString("")]
        [EnumLabel("Unknown")]
        Unknown = 0,

        [EnumLabel("Acknowledge")]
        [MessageString("ACK")]
        Acknowledge = 1,

        [MessageString("CONNECT")]
        [EnumLabel("Connect")]
        Connect,

        [MessageString("READY")]
        [EnumLabel("Ready")]
        Ready,

        [MessageString("STATE")]
        [EnumLabel("State")]
        State,

        [MessageString("ON-LINE")]
        [EnumLabel("Online")]
        Online,

        [MessageString("OFF-LINE")]
        [EnumLabel("Offline")]
        Offline,

        /// <summary>
        /// The leading underscore is part of the wire text and must be kept for this text to match.
        /// </summary>
        [EnumLabel("System Error")]
        [MessageString("_SYSTEM-ERROR")]
        SystemError,

        [MessageString("TRYING")]
        [EnumLabel("Trying")]
        Trying,
        
        [MessageString("RESULT-STATUS")]
        [EnumLabel("Result Status")]
        ResultStatus,

        [EnumLabel("Disconnect")]
        [MessageString("DISCONNECT")]
        Disconnect,

        [EnumLabel("Cancel")]
        [MessageString("CANCEL")]
        Cancel,

        [EnumLabel("Off Hook")]
        [MessageString("OFF-HOOK")]
        OffHook,

        [MessageString("ON-HOOK")]
        [EnumLabel("On Hook")]
        OnHook,

        [MessageString("TAMPER")]
        [EnumLabel("Tamper")]
        Tamper,

        [EnumLabel("Tamper Reset")]
        [MessageString("TAMPER-RESET")]
        TamperReset,

        [MessageString("ALARM")]
        [EnumLabel("Alarm")]
        Alarm,

        [MessageString("ADMIT")]
        [EnumLabel("Admit")]
        Admit,

        [EnumLabel("Admit End")]
        [MessageString("ADMIT-END")]
        AdmitEnd,

        [EnumLabel("Unattended")]
        [MessageString("UNATTENDED")]
        Unattended,

        [EnumLabel("Attended")]
        [MessageString("ATTENDED")]
        Attended,

        [EnumLabel("Key")]
        [MessageString("KEY")]
        Key,
    }

    /// <summary>
    /// Member names are the element kinds as the intercom system names them; the labels give the
    /// readable names.
    /// </summary>
    [TypeConverter(typeof(EnumNameConverter))]
    public enum ElementType
    {
        [EnumLabel("Unknown")]
        Unknown,

        [EnumLabel("Staff Station")]
        NODE,

        [EnumLabel("Intercom")]
        CALL
    }
}
