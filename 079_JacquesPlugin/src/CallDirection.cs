namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;

/// <summary>
/// Destination To Intercom is zero, the default for an unset field.
/// </summary>
[TypeConverter(typeof(EnumLabelConverter))]
public enum CallDirection {
 [CommandLabel("Destination To Intercom")]
 DestinationToIntercom,
 [CommandLabel("Intercom To Destination")]
 IntercomToDestination,
}
