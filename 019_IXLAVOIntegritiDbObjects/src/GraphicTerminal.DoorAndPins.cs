/*
 * Holds a graphic terminal's access-control and PIN-lockout settings as persisted properties with
 * editor metadata for display name, category and description. Each duration is stored as a long
 * tick count in a [Column] property. Each one also has a TimeSpan property without [Column] that
 * reads and writes the same value, so the UI edits a TimeSpan while the mapping persists the tick
 * field. Both views share one backing value, so setting either one is enough.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class GraphicTerminal : LANModuleBase, IDoorAccessModule
    {
        [IRDisplayName("Allow Logged off panic")]
        [IRCategory("Logged Off Keys")]
        [IRDescription("The Terminal “Panic” System Input can be triggered by pressing the <HELP> key 3 times in succession.  \r\nNote that since this is a “logged off” operation, the Terminal rather than the User will be identified in Review and Reporting messages.")]
        [Column]
        public bool LoggedOffPanic
        {
            get;
            set;
        }

        /// <summary>
        /// Door linked through the Door_ID column; the editor text says the terminal controls and
        /// monitors this door, and that the link is optional, so it may be null.
        /// </summary>
        [IRCategory("Access Control")]
        [ManyToOne(ColumnName = "Door_ID")]
        [IRDisplayName("Door")]
        [IRDescription("Optionally select a Door to be associated to this Terminal. \r\nThe Door nominated will be controlled and monitored by this terminal.")]
        public Door Door1
        {
            get;
            set;
        }

        [IRDescription("Set this option to only allow access control at this terminal.  \r\nCAUTION:  Once set, you will not be able to access other operations or Menus from this Terminal.")]
        [IRDisplayName("Access Only")]
        [IRCategory("Access Control")]
        [Column]
        public bool Door1AccessOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Hardware options referenced through the DoorHardwareOptions_ID column and marked
        /// [Composition], unlike the plain Door reference above.
        /// </summary>
        [IRCategory("Access Control")]
        [Composition]
        [IRDisplayName("Door Hardware")]
        [ManyToOne(ColumnName = "DoorHardwareOptions_ID")]
        public IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions Door1HardwareOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Persisted form of DualCodeWait, in 100-nanosecond ticks; for example, 30 seconds is
        /// stored as 300,000,000.
        /// </summary>
        [Column]
        public long DualCodeWaitTicks
        {
            get;
            set;
        }

        /// <summary>
        /// The wrapper converts in both directions with no rounding, since TimeSpan.Ticks
        /// round-trips exactly. The editor limits input to 0 through 65,535,000 ms (65,535
        /// seconds), but assigning the property directly bypasses that limit.
        /// </summary>
        [IRCategory("Access Control")]
        [IRDisplayName("Dual Code Wait Time")]
        [IRDescription("Enter a Dual Code Time in Minutes and Seconds. \r\nDetermines how long this Terminal will wait for the second PIN Code in a dual PIN entry.")]
        [TimeEditor(EditMask = "hh 'hours' mm 'mins' ss 'secs'", MinimumValueMS = 0L, MaximumValueMS = 65535000L)]
        public TimeSpan DualCodeWait
        {
            get
            {
                return TimeSpan.FromTicks(DualCodeWaitTicks);
            }
            set
            {
                DualCodeWaitTicks = value.Ticks;
            }
        }

        [ManyToOne(ColumnName = "Reader_ID")]
        [IRDisplayName("Reader")]
        [IRCategory("Access Control")]
        [Composition]
        public Reader Reader1
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a byte, so the count is limited to 0 through 255.
        /// </summary>
        [IRDisplayName("Lockout Attempts")]
        [Column]
        [IRCategory("Security")]
        [IRDescription("The number of incorrect PIN entries before the LCD terminal is Locked Out. \r\nThe number of tries must occur within the Attempts Time.")]
        public byte MaxFailedPins
        {
            get;
            set;
        }

        /// <summary>
        /// Persisted tick count behind Lockout, with the same encoding as DualCodeWaitTicks.
        /// </summary>
        [Column]
        public long LockoutTicks
        {
            get;
            set;
        }

        /// <summary>
        /// Same tick wrapper and editor range as DualCodeWait.
        /// </summary>
        [IRDisplayName("Lockout Time")]
        [IRDescription("Defines how long this LCD terminal will reject PIN operations once the number of Lockout Attempts has been reached within the Attempts Time.")]
        [IRCategory("Security")]
        [TimeEditor(EditMask = "hh 'hours' mm 'mins' ss 'secs'", MinimumValueMS = 0L, MaximumValueMS = 65535000L)]
        public TimeSpan Lockout
        {
            get
            {
                return TimeSpan.FromTicks(LockoutTicks);
            }
            set
            {
                LockoutTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Persisted tick count behind PinAttemptTimeout, which has no separate storage of its own.
        /// </summary>
        [Column]
        public long PinAttemptTimeoutTicks
        {
            get;
            set;
        }

        /// <summary>
        /// Same tick conversion and 0 to 65,535,000 ms editor range as the other time settings.
        /// </summary>
        [TimeEditor(EditMask = "hh 'hours' mm 'mins' ss 'secs'", MinimumValueMS = 0L, MaximumValueMS = 65535000L)]
        [IRDescription("PIN attempts Timer. \r\nThe amount of time in which the Lockout Attempts must be reached before the LCD terminal becomes Locked Out. \r\nThis is the time required to elapse before the lockout count is reset after an illegal PIN has been entered.\n\nThis functionality was removed from in 4.0.1 firmware and newer.")]
        public TimeSpan PinAttemptTimeout
        {
            get
            {
                return TimeSpan.FromTicks(PinAttemptTimeoutTicks);
            }
            set
            {
                PinAttemptTimeoutTicks = value.Ticks;
            }
        }
    }
}
