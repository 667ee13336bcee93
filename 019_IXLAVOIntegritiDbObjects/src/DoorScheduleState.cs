/*
 * Three door schedule phases, Scheduled = 0, Active = 1 and Completed = 2, labelled through
 * IRDescription.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DoorScheduleState
    {
        [IRDescription("Scheduled")] Scheduled,
        [IRDescription("Active")] Active,
        [IRDescription("Completed")] Completed,
    }
}
