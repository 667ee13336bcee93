/*
 * Two-valued enum, DestinationToIntercom at 0 and IntercomToDestination at 1, each labelled
 * through IRDescription.
 */
namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum CallDirection {
 [IRDescription("Destination To Intercom")]
 DestinationToIntercom,
 [IRDescription("Intercom To Destination")]
 IntercomToDestination,
}
