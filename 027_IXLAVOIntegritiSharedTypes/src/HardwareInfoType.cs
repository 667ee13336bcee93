using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.SharedTypes
{
    /// <summary>
    /// Descriptions in angle brackets read as placeholder labels rather than names of real
    /// hardware.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HardwareInfoType : byte
    {
        [IRDescription("<none>")]
        None,
        [IRDescription("<Controller>")]
        Controller,
        [IRDescription("<LAN module>")]
        LANModule,
        [IRDescription("<Unibus device>")]
        UnibusModule,
        [IRDescription("<3rd Party Controller>")]
        ThirdPartyController,

        // Names the server's hardware permission filter uses: a reader is a Unibus device on a controller or module.
        Module = LANModule,
        Reader = UnibusModule,
        RIUMatrix = ThirdPartyController,

        // The navigation tree's names: a device, control or panel node is the controller; IO and Output match no kind above.
        Device = Controller,
        Control = Controller,
        Panel = Controller,
        ThirdPartySystem = ThirdPartyController,
        IO = ThirdPartyController + 1,
        Output = ThirdPartyController + 2
    }
}
