namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;

/// <summary>
/// Members take implicit values counted from zero in declaration order, so inserting or reordering
/// them changes the number behind each name. Add new members at the end.
/// </summary>
[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum ButtonType {
 /// <summary>
 /// Operators see only this label, so it can be reworded without touching the member name.
 /// </summary>
 [CommandLabel("JCCP Event")]
 jccp_event,
 [CommandLabel("PTT Talk")]
 ptt_talk,
 [CommandLabel("PTT Listen")]
 ptt_listen,
 [CommandLabel("Off Hook")]
 off_hook,
 [CommandLabel("On Hook")]
 onhook,
 [CommandLabel("Channel Up")]
 ch_up,
 [CommandLabel("Channel Down")]
 ch_down,
 [CommandLabel("Volume Up")]
 vol_up,
 [CommandLabel("Volume Down")]
 vol_down,
 /// <summary>
 /// DTMF Tone
 /// </summary>
 [CommandLabel("DTMF")] dtmf,
 [CommandLabel("Relay 1 Second")]
 relay_1sec,
 [CommandLabel("ATD")]
 atd,
 [CommandLabel("Relay Energise")]
 relay_energise,
 [CommandLabel("Relay De-Energise")]
 relay_deenergise,
 [CommandLabel("Relay Toggle")]
 relay_toggle
}
