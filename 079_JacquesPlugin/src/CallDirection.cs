namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;

/// <summary>
/// Destination To Intercom is zero, the default for an unset field.
/// </summary>
[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum CallDirection {
 [CommandLabel("Destination To Intercom")]
 DestinationToIntercom,
 [CommandLabel("Intercom To Destination")]
 IntercomToDestination,
}
