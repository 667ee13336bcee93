using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Labels and names are swapped for two members: TimePeriod is shown as Schedule State and
    /// Schedule as Calendar State.
    /// </summary>
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EntityStateType
    {
        /// <summary>
        /// Values are explicit and consecutive from 0 to 0x10, so a new state should take 0x11.
        /// </summary>
        [IRDescription("(None)")] None = 0x0,
        [IRDescription("Area State")] Area = 0x1,           
        [IRDescription("Auxiliary State")] Aux = 0x2,
        [IRDescription("Door State")] Door = 0x3,
        [IRDescription("Input State")] Input = 0x4,
        [IRDescription("User State")] User = 0x5,
        [IRDescription("Floor State")] Floor = 0x6,
        [IRDescription("Schedule State")] TimePeriod = 0x7,
        [IRDescription("Calendar State")] Schedule = 0x8,
        [IRDescription("Analog State")] Analog = 0x9,
        [IRDescription("Module State")] Module = 0xA,
        [IRDescription("Comms Task State")] CommsTask = 0xB,
        [IRDescription("Holiday State")] Holiday = 0xC,
        [IRDescription("Macro State")] Macro = 0xD,
        [IRDescription("General Variable")] GeneralVariable = 0xE,
        [IRDescription("Locker")] Locker = 0xF,
        [IRDescription("Location")] Location = 0x10,

        // card states travel with their user's state (020 EntitySyncWorker)
        CardState = User,

        // 020 AccessProfileSync: card state changes
        Card = User
    }
}
