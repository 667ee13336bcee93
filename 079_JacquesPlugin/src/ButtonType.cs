/*
 * Lists the button actions as an enum whose members each carry an IRDescription label, with the
 * TypeConverter attribute sending conversions through EnumDescriptionTypeConverter.
 */
namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum ButtonType {
 [IRDescription("JCCP Event")]
 jccp_event,
 [IRDescription("PTT Talk")]
 ptt_talk,
 [IRDescription("PTT Listen")]
 ptt_listen,
 [IRDescription("Off Hook")]
 off_hook,
 [IRDescription("On Hook")]
 onhook,
 [IRDescription("Channel Up")]
 ch_up,
 [IRDescription("Channel Down")]
 ch_down,
 [IRDescription("Volume Up")]
 vol_up,
 [IRDescription("Volume Down")]
 vol_down,
 /// <summary>
 /// DTMF Tone
 /// </summary>
 [IRDescription("DTMF")] dtmf,
 [IRDescription("Relay 1 Second")]
 relay_1sec,
 [IRDescription("ATD")]
 atd,
 [IRDescription("Relay Energise")]
 relay_energise,
 [IRDescription("Relay De-Energise")]
 relay_deenergise,
 /// <summary>
 /// The members take implicit values in declaration order, from jccp_event at 0 to relay_toggle at
 /// 14, so inserting a member shifts every later value.
 /// </summary>
 [IRDescription("Relay Toggle")]
 relay_toggle
}
