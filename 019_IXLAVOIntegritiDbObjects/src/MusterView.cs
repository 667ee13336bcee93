/*
 * Defines a persisted muster view that holds a location list, a muster window and a format string
 * for extra user details. The window is stored as a tick count and exposed as a TimeSpan that
 * reads and writes that same count. Preconstructor sets a default window of two days.
 */
using System;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName(displayName: "Muster View", pluralName: "Muster Views")]
    [Table]
    public class MusterView : IntegritiObject
    {
        public MusterView() : base()
        {
            // Each new instance gets a fresh Guid as its primary key value.
            this.ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [ManyToOne(ColumnName = "LocationList_ID")]
        [IRCategory("General")]
        [IRDisplayName("Locations")]
        [IRDescription("The set of locations and areas included in the View.")]
        public LocationList Locations { get; set; }

        /// <summary>
        /// This is the stored column; MusterWindow has no field of its own, so both always hold the
        /// same value.
        /// </summary>
        [Column]
        public long MusterWindowTicks { get; set; }
        [TimeEditor(EditMask="dd 'days,' hh 'hours' mm 'mins' ss 'secs'",MinimumValueMS=0)]
        [IRDisplayName("Muster Window")]
        [IRCategory("General")]
        [IRDescription("If zero, all users will be included in the Muster View. Otherwise, the user's area must have been updated within this window for the user to be included in the Muster View.")]
        [PersistedProperty("MusterWindowTicks")]
        public TimeSpan MusterWindow
        {
            // Zero ticks gives TimeSpan.Zero, the case the description treats as including all
            // users.
            get { return TimeSpan.FromTicks(MusterWindowTicks); }
            set { MusterWindowTicks = value.Ticks; }
        }
        [IRDisplayName("User Details Format String")]
        [Column]
        [FormatString(FormatType = typeof(User))]
        [IRCategory("General")]
        [IRDescription("A format string used to display extra information of a User in the Move Muster View User Form.")]
        public string UserDetailsFormatString { get; set; } = "{Notes}";

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Two days is stored as 1,728,000,000,000 ticks, since one day is 864,000,000,000
            // ticks.
            MusterWindow = TimeSpan.FromDays(2);
        }

    }
}
