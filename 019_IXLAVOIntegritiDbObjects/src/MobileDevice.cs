/*
 * Maps a mobile device record to a table through the ORM attributes, exposing its id, OS, model,
 * OS version, phone number and license state. Nested enums carry display descriptions, and two
 * static sets sort states into activated and deactivated groups for callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using TableAttribute = IXLAVO.ORM.Mapping.TableAttribute;

namespace IXLAVO.Integriti.DbObjects;

[Serializable]
[EntityDisplayName("Mobile Devices", "Mobile Devices")]
[Table]
[DelayLoad(false)]
public class MobileDevice : IntegritiObject
{
    [PrimaryKey] public Guid ID { get; set; }

    [IRDisplayName("MobileID")]
    [IRDescription("The unique id of the mobile device")]
    [Visibility(Level = VisLevel.Hidden)]
    [Column]
    [ReadOnly(true)]
    public string MobileID { get; set; }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DeviceOS
    {
        [IRDescription("None")] None,
        [IRDescription("IOS")] IOS,
        [IRDescription("Android")] Android
    }


    [IRDisplayName("OS")]
    [IRDescription("Operating System of the Device")]
    [Column]
    [ReadOnly(true)]
    public DeviceOS MobileOS { get; set; }


    [IRDisplayName("Model")]
    [IRDescription("Model of the Device")]
    [Column]
    [ReadOnly(true)]
    public string Model { get; set; }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DeviceState
    {
        [IRDescription("Licensed")] Licenced,
        [IRDescription("De-Activated: Disabled")] CancelledState,
        [IRDescription("De-Activated: Lost")] LostState,
        [IRDescription("Pending Activation")] PendingState,
        [IRDescription("Unlicensed")] Unlicenced,
        [IRDescription("Waiting for Login")] WaitingForLogin,
        [IRDescription("De-Activated: Replaced")] Replaced,
        /// <summary>
        /// Aliases share the underlying value of their target, so Unauthorised == Unlicenced,
        /// Activated == Licenced and Archived == CancelledState, and a stored value cannot tell
        /// them apart.
        /// </summary>
        Unauthorised = Unlicenced,

        // The client's names: an activated device is licensed; archiving de-activates it as disabled.
        [IRDescription("Licensed")] Activated = Licenced,
        [IRDescription("De-Activated: Disabled")] Archived = CancelledState
    }

    [IRDisplayName("State")]
    [IRDescription("License State of the Device")]
    [Column]
    [ReadOnly(true)]
    public DeviceState State { get; set; }


    /// <summary>
    /// Aliases match too: Contains(DeviceState.Activated) is true because it equals Licenced.
    /// PendingState is in neither set, so a pending device counts as neither activated nor
    /// deactivated.
    /// </summary>
    public static readonly HashSet<DeviceState> ActivatedDeviceStates = new()
    {
        DeviceState.Licenced,
        DeviceState.Unlicenced,
        DeviceState.WaitingForLogin
    };

    public static readonly HashSet<DeviceState> DeactivatedDeviceStates = new()
    {
        DeviceState.CancelledState,
        DeviceState.LostState,
        DeviceState.Replaced
    };

    [IRDisplayName("OSVersion")]
    [IRDescription("OS Version of the Device")]
    [Column]
    [ReadOnly(true)]
    public string OSVersion { get; set; }

    /// <summary>
    /// Unlike the other described columns, it has no ReadOnly attribute, so property editors leave
    /// it editable.
    /// </summary>
    [IRDisplayName("PhoneNumber")]
    [IRDescription("Phone number of the Device")]
    [Column]
    public string PhoneNumber { get; set; }

    public override string ToString()
    {
        // Falls back to an empty string when the inherited Name is null, so display code never
        // receives null.
        return Name ?? "";
    }
}
