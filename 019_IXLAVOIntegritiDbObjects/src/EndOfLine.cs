using System;
using PostSharp;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.ComponentModel;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Entity;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A persisted configuration record for one supervised-input wiring scheme. Eight resistance
    /// thresholds split the reading into bands, and each band maps to a set of zone states.
    /// Debounce times and the tamper-switch wiring complete the record.
    /// </summary>
    [Serializable]
    [TypeId(EntityType.EndOfLine)]
    [EntityDisplayName("End Of Line Configuration", "End Of Line Configurations")]
    [Table]
    public class EndOfLine : GlobalEntity
    {
        #region Enums
        /// <summary>
        /// The converter shows the IRDescription text in the editor in place of the member names.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum Analog2HandlingType
        {
            [IRDescription("(None)")]
            None,
            [IRDescription("Open Circuit Secure")]
            State7Open,
            [IRDescription("Closed Circuit Secure")]
            State7Short,
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the ORM and for deserialisation. Defaults are applied in
        /// Preconstructor, not here.
        /// </summary>
        public EndOfLine()
        {
        }

        /// <summary>
        /// Creates a record with a given Number. Other defaults still come from Preconstructor
        /// through the base constructor chain.
        /// </summary>
        public EndOfLine(int number)
            : base()
        {
            Number = number;
        }

        #endregion

        #region Public Properties

        protected override EntityType EntityType
        {
            get
            {
                return EntityType.EndOfLine;
            }
        }

        /// <summary>
        /// Fixed upper bound reported to the base entity for this type's address.
        /// </summary>
        public override int MaxAddressSize
        {
            get
            {
                return 255;
            }
        }

        /// <summary>
        /// Sets defaults before any values are loaded or assigned, so a new record is never left
        /// with null band mappings or zero debounce times.
        /// </summary>
        protected override void Preconstructor()
        {
            // Call the base first so its own defaults are in place before these are added.
            base.Preconstructor();
            // Each band owns its ZoneStates object. The properties are marked Composition, so the
            // eight instances must be distinct. Sharing one object would let an edit to one band
            // change the others.
            MappedState0 = new ZoneStates();
            MappedState1 = new ZoneStates();
            MappedState2 = new ZoneStates();
            MappedState3 = new ZoneStates();
            MappedState4 = new ZoneStates();
            MappedState5 = new ZoneStates();
            MappedState6 = new ZoneStates();
            MappedState7 = new ZoneStates();

            // A TimeSpan tick is 100 ns, so 3,000,000 ticks = 0.3 s = 300 ms. This matches the
            // "only set below 300ms" guidance in the descriptions below.
            StateDebounceTimeTicks = 3000000;
            AlarmDebounceTimeTicks = 3000000;
            RestoreDebounceTimeTicks = 3000000;
        }

        #region Options Category


        /// <summary>
        /// Stored column for StateDebounceTime. The TimeSpan wrapper is what the editor shows, and
        /// PersistedProperty ties it back to this column.
        /// </summary>
        [Column]
        public long StateDebounceTimeTicks
        {get; set;}

        /// <summary>
        /// Minimum time that the EOL must stay in a state to log a change. 
        /// Only set below 300ms in special circumstances.
        /// </summary>
        [IRCategory("Options")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask="m 'mins' sss.fff 'secs'")]
        [IRDescription("Minimum time that the EOL must stay in a state to log a change. \nOnly set below 300ms in special circumstances.")]
        [IRDisplayName("Default state debounce time (ms)")]
        [PersistedProperty("StateDebounceTimeTicks")]
        public TimeSpan StateDebounceTime
        {
            // Conversion through ticks is lossless both ways, since TimeSpan stores its value as a
            // long tick count. The setter does not range-check. The 0 to 327675 ms limits are
            // applied only by the TimeEditor.
            get { return TimeSpan.FromTicks(StateDebounceTimeTicks); }
            set { StateDebounceTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Stored column for AlarmDebounceTime, in 100 ns ticks.
        /// </summary>
        [Column]
        public long AlarmDebounceTimeTicks
        { get; set; }

        /// <summary>
        /// Optional minimum time that the EOL must stay in the 'alarm' state to register an alarm assert.
        /// Only set below 300ms in special circumstances.
        /// </summary>
        [IRCategory("Options")]
        [IRDescription("Optional minimum time that the EOL must stay in the 'alarm' state to register an alarm assert.\nOnly set below 300ms in special circumstances.")]
        [PersistedProperty("AlarmDebounceTimeTicks")]
        [IRDisplayName("Alarm state debounce time (ms)")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        public TimeSpan AlarmDebounceTime
        {
            // Lossless tick round trip. As with the state debounce, the range is enforced only by
            // the editor attributes.
            get { return TimeSpan.FromTicks(AlarmDebounceTimeTicks); }
            set { AlarmDebounceTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Stored column for RestoreDebounceTime, in 100 ns ticks.
        /// </summary>
        [Column]
        public long RestoreDebounceTimeTicks
        { get; set; }

        /// <summary>
        /// Optional minimum time that the EOL must not be in the 'alarm' state to register alarm deasserted.
        /// Only set below 300ms in special circumstances.
        /// </summary>
        [IRDescription("Optional minimum time that the EOL must not be in the 'alarm' state to register alarm deasserted.\nOnly set below 300ms in special circumstances.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        [IRCategory("Options")]
        [PersistedProperty("RestoreDebounceTimeTicks")]
        [IRDisplayName("Alarm restore state debounce time (ms)")]
        public TimeSpan RestoreDebounceTime
        {
            // Lossless tick round trip. A negative TimeSpan set in code would be stored as is.
            get { return TimeSpan.FromTicks(RestoreDebounceTimeTicks); }
            set { RestoreDebounceTimeTicks = value.Ticks; }
        }
        #endregion

        #region Options Category

        /// <summary>
        /// How the additional ELM tamper input is wired.
        ///   • None - No switch is connected.
        ///  • Open Circuit Secure - The tamper switch is open circuit when sealed/closed.
        ///  • Closed Circuit Secure - The tamper switch is closed circuit when sealed/closed.
        /// </summary>
        [IRCategory("Options")]
        [IRDescription("How the additional ELM tamper input is wired.\n  • None - No switch is connected.\n • Open Circuit Secure - The tamper switch is open circuit when sealed/closed.\n  • Closed Circuit Secure - The tamper switch is closed circuit when sealed/closed.")]
		[Column]
        [IRDisplayName("ELM Tamper Switch Type")]
        public Analog2HandlingType Analog2Handling
        {get; set;}

        #endregion

        #region Ranges and State Mapping Categories

        /// <summary>
        /// Below this resistance is band 1
        /// </summary>
        [IRCategory("Ranges")]
        [IRDescription("Below this resistance is band 1")]
        [IRDisplayName("Resistance 1 (Ohms)")]
        [Column]
        public UInt16 ResistanceOhms0
        {get; set;}


        /// <summary>
        /// Below this resistance is band 2
        /// </summary>
        [IRCategory("Ranges")]
        [Column]
        [IRDisplayName("Resistance 2 (Ohms)")]
        [IRDescription("Below this resistance is band 2")]
        public UInt16 ResistanceOhms1
        {get; set;}


        /// <summary>
        /// Below this resistance is band 3
        /// </summary>
        [IRCategory("Ranges")]
        [IRDisplayName("Resistance 3 (Ohms)")]
        [IRDescription("Below this resistance is band 3")]
        [Column]
        public UInt16 ResistanceOhms2
        {get; set;}


        /// <summary>
        /// Below this resistance is band 4
        /// </summary>
        [IRDescription("Below this resistance is band 4")]
        [IRDisplayName("Resistance 4 (Ohms)")]
        [IRCategory("Ranges")]
        [Column]
        public UInt16 ResistanceOhms3
        {get; set;}


        /// <summary>
        /// Below this resistance is band 5
        /// </summary>
        [IRCategory("Ranges")]
        [Column]
        [IRDescription("Below this resistance is band 5")]
        [IRDisplayName("Resistance 5 (Ohms)")]
        public UInt16 ResistanceOhms4
        {get; set;}


        /// <summary>
        /// Below this resistance is band 6
        /// </summary>
        [Column]
        [IRCategory("Ranges")]
        [IRDescription("Below this resistance is band 6")]
        [IRDisplayName("Resistance 6 (Ohms)")]
        public UInt16 ResistanceOhms5
        {get; set;}

        /// <summary>
        /// Below this resistance is band 7
        /// </summary>
        [IRDescription("Below this resistance is band 7")]
        [Column]
        [IRDisplayName("Resistance 7 (Ohms)")]
        [IRCategory("Ranges")]
        public UInt16 ResistanceOhms6
        {get; set;}


        /// <summary>
        /// Below this resistance is band 8
        /// </summary>
        [IRDisplayName("Resistance 8 (Ohms)")]
        [IRDescription("Below this resistance is band 8")]
        [Column]
        [IRCategory("Ranges")]
        public UInt16 ResistanceOhms7
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 1.
        /// </summary>
        [IRDescription("Select a Zone “State” for Resistance Band 1.")]
        [IRDisplayName("Band 1 States")]
        [Composition]
        [ManyToOne(ColumnName="MappedState0")]
        [IRCategory("State Mapping")]
        public ZoneStates MappedState0
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 2.
        /// </summary>
        [Composition]
        [IRCategory("State Mapping")]
        [ManyToOne(ColumnName="MappedState1")]
        [IRDescription("Select a Zone “State” for Resistance Band 2.")]
        [IRDisplayName("Band 2 States")]
        public ZoneStates MappedState1
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 3.
        /// </summary>
        [IRDisplayName("Band 3 States")]
        [Composition]
        [ManyToOne(ColumnName="MappedState2")]
        [IRCategory("State Mapping")]
        [IRDescription("Select a Zone “State” for Resistance Band 3.")]
        public ZoneStates MappedState2
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 4.
        /// </summary>
        [IRDisplayName("Band 4 States")]
        [IRDescription("Select a Zone “State” for Resistance Band 4.")]
        [IRCategory("State Mapping")]
        [Composition]
        [ManyToOne(ColumnName="MappedState3")]
        public ZoneStates MappedState3
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 5.
        /// </summary>
        [IRDescription("Select a Zone “State” for Resistance Band 5.")]
        [IRCategory("State Mapping")]
        [ManyToOne(ColumnName="MappedState4")]
        [Composition]
        [IRDisplayName("Band 5 States")]
        public ZoneStates MappedState4
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 6.
        /// </summary>
        [IRDescription("Select a Zone “State” for Resistance Band 6.")]
        [Composition]
        [IRCategory("State Mapping")]
        [IRDisplayName("Band 6 States")]
        [ManyToOne(ColumnName="MappedState5")]
        public ZoneStates MappedState5
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 7.
        /// </summary>
        [IRCategory("State Mapping")]
        [IRDisplayName("Band 7 States")]
        [ManyToOne(ColumnName="MappedState6")]
        [IRDescription("Select a Zone “State” for Resistance Band 7.")]
        [Composition]
        public ZoneStates MappedState6
        {get; set;}


        /// <summary>
        /// Select a Zone “State” for Resistance Band 8.
        /// </summary>
        [IRDisplayName("Band 8 States")]
        [IRDescription("Select a Zone “State” for Resistance Band 8.")]
        [IRCategory("State Mapping")]
        [Composition]
        [ManyToOne(ColumnName="MappedState7")]
        public ZoneStates MappedState7
        {get; set;}
        #endregion
        #endregion
    }
}
