/*
 * Door action kinds stored in a byte, with CustomEnumSort listing four members in a chosen order;
 * Emergency is left out of that list.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [CustomEnumSort(DoorActionGenre.Normal, DoorActionGenre.Override, DoorActionGenre.Resume, DoorActionGenre.ForceEvenIfOverridden)]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DoorActionGenre : byte
    {
        [IRDescription("Normal")] Normal,
        [IRDescription("Override Complex")] Override,
        [IRDescription("Remove Override")] Resume,
        [IRDescription("Force (Ignore Override)")] ForceEvenIfOverridden,
        /// <summary>
        /// Emergency is 4, the last distinct value; the aliases after it reuse 1 (Override) and 2
        /// (Resume).
        /// </summary>
        [IRDescription("Emergency Override")] Emergency,
        // Names the client's door menus use; all are offered only with SendOverrideCommands.
        Latch = Override, LockTemporarily = Override, UnlockTemporarily = Override, Unlatch = Resume,

    }
}
