namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.ComponentModel;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// DoorSchedule represents a scheduled unlock event for a door.
    /// </summary>
    [Serializable]
    [Table]
    [Audit(Enabled = true)]
    [EntityDisplayName("Door Schedule", "Door Schedules")]
    public class DoorSchedule : IntegritiObject, IProvideDisplayHint
    {
        private Door _associatedDoor;
        private DateTimeOffset _startTime;
        private DateTimeOffset _endTime;
        private DoorScheduleState _state;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoorSchedule" /> class.
        /// </summary>
        public DoorSchedule()
        {
            // The ID is assigned here rather than by the database, so it exists before the first
            // save.
            this.ID = Guid.NewGuid();
            // New schedules start in the Scheduled state. State is read-only in the grid, so it is
            // changed only from code.
            this.State = DoorScheduleState.Scheduled;
        }

        /// <summary>
        ///  Gets or sets the unique ID of this object as a Guid.
        /// </summary>
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [PrimaryKey]
        [ReadOnly(true)]
        [IRDescription("The ID of this object in the database.")]
        [IRDisplayName("Database ID")]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the door that this schedule is associated with.
        /// </summary>
        [IRCategory("Schedule Configuration")]
        [IRDisplayName("Associated Door")]
        [IRDescription("The Door that is associated with this schedule. This is the door that will be automatically unlocked at the specified Start Time.")]
        [ManyToOne]
        public Door AssociatedDoor { get => this._associatedDoor; set => this._associatedDoor = value; }

        /// <summary>
        /// Gets or sets the time that this schedule should start at. The associated door will automatically be unlocked until ScheduledEndTime.
        /// </summary>
        [IRDisplayName("Schedule Start Time")]
        [Column]
        [IRCategory("Schedule Configuration")]
        [IRDescription("The time that this Schedule should start. At this time, the Associated Door will automatically be unlocked until Scheduled End Time.")]
        public DateTimeOffset StartTime { get => this._startTime; set => this._startTime = value; }

        /// <summary>
        /// Gets or sets the duration of time this Schedule should unlock the Associated Door for.
        /// </summary>
        [IRCategory("Schedule Configuration")]
        [IRDisplayName("Duration")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 429496729500L, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("How long this Schedule will unlock the Associated Door for.")]
        public TimeSpan Duration
        {
            // Duration is never stored; it is always the gap between EndTime and StartTime, so it
            // goes negative if EndTime is earlier than StartTime.
            get => this.EndTime - this.StartTime;
            // Setting Duration moves EndTime relative to the current StartTime. A later change to
            // StartTime leaves EndTime where it is, so Duration changes with it.
            set => this.EndTime = this.StartTime + value;
        }

        /// <summary>
        /// Gets or sets the time that this schedule should end. The associated door will automatically be locked at this time.
        /// </summary>
        [IRDisplayName("Schedule End Time")]
        [IRCategory("Schedule Configuration")]
        [IRDescription("The time that this Schedule should end. At this time, the Associated Door will automatically be locked.\r\nThis should be later than the Start Time.")]
        [ReadOnly(true)]
        [Column]
        public DateTimeOffset EndTime { get => this._endTime; set => this._endTime = value; }

        /// <summary>
        /// Gets or sets the state of this schedule.
        /// </summary>
        [IRCategory("Schedule Details")]
        [IRDisplayName("State")]
        [Column]
        [Audit(Enabled = false)]
        [IRDescription("The current state of this Schedule.")]
        [ReadOnly(true)]
        public DoorScheduleState State { get => this._state; set => this._state = value; }

        /// <summary>
        /// Gets the duration of this Schedule in minutes.
        /// </summary>
        [IRDisplayName("Duration (Minutes)")]
        [IRDescription("How long this Schedule will unlock the Associated Door for in minutes.")]
        [IRCategory("Schedule Details")]
        public long DurationMinutes => (long)(this.EndTime - this.StartTime).TotalMinutes;

        /// <summary>
        /// Gets how long until the specified Start Time.
        /// </summary>
        [IRDisplayName("Time Until Start")]
        [IRCategory("Schedule Details")]
        [IRDescription("How long until the specified Start Time.")]
        public string TimeUntilStart => (this.StartTime - DateTimeOffset.Now).ToPrettyFormat();

        /// <summary>
        /// Gets the number of minutes until the specified Start Time.
        /// </summary>
        [IRCategory("Schedule Details")]
        [IRDescription("The number of minutes until the specified Start Time.")]
        [IRDisplayName("Time Until Start (Minutes)")]
        public long TimeUntilStartMinutes => (long)(this.StartTime - DateTimeOffset.Now).TotalMinutes;

        /// <summary>
        /// Gets how long until the specified End Time.
        /// </summary>
        [IRCategory("Schedule Details")]
        [IRDescription("How long until the specified End Time.")]
        [IRDisplayName("Time Until Finish")]
        public string TimeUntilFinish => (this.EndTime - DateTimeOffset.Now).ToPrettyFormat();

        /// <summary>
        /// Gets the number of minutes until the specified End Time.
        /// </summary>
        [IRDisplayName("Time Until Finish Minutes)")]
        [IRCategory("Schedule Details")]
        [IRDescription("The number of minutes until the specified End Time.")]
        public long TimeUntilFinishMinutes => (long)(this.EndTime - DateTimeOffset.Now).TotalMinutes;

        /// <inheritdoc/>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            // DateTimeOffset.Now is read once so the date parts and the offset all come from the
            // same instant.
            var now = DateTimeOffset.Now;
            // Rebuilding from the date parts with zero minutes and seconds truncates to the whole
            // hour and keeps the local offset. At 14:37 +10:00 this gives 14:00 +10:00.
            var currentHour = new DateTimeOffset(
                now.Year,
                now.Month,
                now.Day,
                now.Hour,
                00,
                00,
                now.Offset);

            // The default window starts at the next whole hour and runs for one hour. From 14:37
            // that is 15:00 to 16:00.
            this.StartTime = currentHour.AddHours(1);

            this.EndTime = currentHour.AddHours(2);
        }

        /// <summary>
        /// Sets the associated door and updates the name if necessary.
        /// </summary>
        /// <param name="door">Associated door.</param>
        public void SetAssociatedDoor(Door door)
        {
            this.AssociatedDoor = door;
            if (string.IsNullOrWhiteSpace(this.Name))
            {
                // The default name is only applied while Name is blank, so a name the user typed
                // is never overwritten. With a null door the placeholder gets a null argument.
                this.Name = TS.TranslateFS("Scheduled Unlock for {0}", this.AssociatedDoor?.Name);
            }
        }

        /// <inheritdoc/>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // A schedule cannot be saved without a door, since there would be nothing to unlock.
            if (this.AssociatedDoor == null)
            {
                throw new Exception("Associated Door must be selected");
            }

            // An equal end and start is also rejected, so every saved schedule has a positive
            // Duration.
            if (this.EndTime <= this.StartTime)
            {
                throw new Exception(TS.Translate("End Time must be greater than Start Time"));
            }
        }

        /// <inheritdoc/>
        public StatusDisplayHint DisplayHint(string property)
        {
            // Only the State property gets a colour hint; every other property returns null.
            if (!property.Equals(nameof(this.State)))
            {
                return null;
            }

            // Scheduled shows blue, Active green and Completed red. Any other value gets no hint.
            switch (this.State)
            {
                case DoorScheduleState.Scheduled:
                    return new StatusDisplayHint() { Intensity = StatusIntensity.Blue };
                case DoorScheduleState.Active:
                    return new StatusDisplayHint() { Intensity = StatusIntensity.Green };
                case DoorScheduleState.Completed:
                    return new StatusDisplayHint() { Intensity = StatusIntensity.Red };
                default:
                    return null;
            }
        }
    }
}
