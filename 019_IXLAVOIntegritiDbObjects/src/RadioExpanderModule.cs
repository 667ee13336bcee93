/*
 * Defines the stored configuration of a radio expander module on a controller, mapped to a
 * database table through the ORM attributes on the class and its properties. It keeps 32 zones,
 * each held as a pair of an input id and an AlarmInputSelection, and groups them into four
 * end-of-line ranges of eight zones each. Preconstructor runs the base setup first, then turns on
 * sending RF remote details and seeds every zone's selection with a string naming all
 * AlarmInputSelection values.
 */
using System;
using System.Linq;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Radio expander module represents a wireless interface for Integriti. 
    /// It can accommodate one input expansion  module and one output expansion module
    /// or one combination input/output expansion module. It also supports Inovonics, Paradox and Visonic peripherals.
    /// </summary>
    [Serializable]
    [TypeId(EntityType.RadioExpander)]
    [EntityDisplayName("Radio Expander Module", "Radio Expander Modules")]
    [Table]
    public partial class RadioExpanderModule : LANModuleBase
    {
        #region Fields
        private bool sendRfRemoteDetails;
        private bool loaded;
        private bool dirty;
        /// <summary>
        /// Zones 1 to 32 each get a field pair: the id of an input and its AlarmInputSelection. The
        /// 32 pairs line up with the 32 indices Preconstructor seeds and with the four EOL ranges
        /// of eight zones.
        /// </summary>
        private uint zone1InputId;
        private AlarmInputSelection zone1InputSelection;
        private uint zone2InputId;
        private AlarmInputSelection zone2InputSelection;
        private uint zone3InputId;
        private AlarmInputSelection zone3InputSelection;
        private uint zone4InputId;
        private AlarmInputSelection zone4InputSelection;
        private uint zone5InputId;
        private AlarmInputSelection zone5InputSelection;
        private uint zone6InputId;
        private AlarmInputSelection zone6InputSelection;
        private uint zone7InputId;
        private AlarmInputSelection zone7InputSelection;
        private uint zone8InputId;
        private AlarmInputSelection zone8InputSelection;
        private uint zone9InputId;
        private AlarmInputSelection zone9InputSelection;
        private uint zone10InputId;
        private AlarmInputSelection zone10InputSelection;
        private uint zone11InputId;
        private AlarmInputSelection zone11InputSelection;
        private uint zone12InputId;
        private AlarmInputSelection zone12InputSelection;
        private uint zone13InputId;
        private AlarmInputSelection zone13InputSelection;
        private uint zone14InputId;
        private AlarmInputSelection zone14InputSelection;
        private uint zone15InputId;
        private AlarmInputSelection zone15InputSelection;
        private uint zone16InputId;
        private AlarmInputSelection zone16InputSelection;
        private uint zone17InputId;
        private AlarmInputSelection zone17InputSelection;
        private uint zone18InputId;
        private AlarmInputSelection zone18InputSelection;
        private uint zone19InputId;
        private AlarmInputSelection zone19InputSelection;
        private uint zone20InputId;
        private AlarmInputSelection zone20InputSelection;
        private uint zone21InputId;
        private AlarmInputSelection zone21InputSelection;
        private uint zone22InputId;
        private AlarmInputSelection zone22InputSelection;
        private uint zone23InputId;
        private AlarmInputSelection zone23InputSelection;
        private uint zone24InputId;
        private AlarmInputSelection zone24InputSelection;
        private uint zone25InputId;
        private AlarmInputSelection zone25InputSelection;
        private uint zone26InputId;
        private AlarmInputSelection zone26InputSelection;
        private uint zone27InputId;
        private AlarmInputSelection zone27InputSelection;
        private uint zone28InputId;
        private AlarmInputSelection zone28InputSelection;
        private uint zone29InputId;
        private AlarmInputSelection zone29InputSelection;
        private uint zone30InputId;
        private AlarmInputSelection zone30InputSelection;
        private uint zone31InputId;
        private AlarmInputSelection zone31InputSelection;
        private uint zone32InputId;
        private AlarmInputSelection zone32InputSelection;
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the owning controller and the module number straight to LANModuleBase and sets
        /// nothing else here.
        /// </summary>
        public RadioExpanderModule(Controller controller, int number)
            : base(controller, number)
        {

        }

        /// <summary>
        /// Parameterless form that adds no setup of its own.
        /// </summary>
        public RadioExpanderModule()
        {

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The module type of the module.
        /// </summary>
        public override ModuleType ModuleType
        {
            get { return ModuleType.RFExpander; }
        }

        /// <summary>
        /// Entity type of the module.
        /// </summary>
        protected override EntityType EntityType
        {
            get
            {
                // Matches the TypeId attribute on the class, so both report
                // EntityType.RadioExpander.
                return EntityType.RadioExpander;
            }
        }

        #endregion

        #region Protected Functions
        protected override void Preconstructor()
        {
            // The base setup runs first, so the defaults assigned below are applied after it and
            // take precedence.
            base.Preconstructor();

            SendRfRemoteDetails = true;

            // Indices run from 0 to 31, one per zone field pair, so the bound of 32 has to stay in
            // step with the number of zone fields.
            for (int i = 0; i < 32; i++)
            {
                // Joins the names of every AlarmInputSelection value with commas, in the order
                // Enum.GetValues returns them, which is sorted by underlying value. For an enum
                // with members A = 0 and B = 1, the result would be "A,B". The string is rebuilt
                // on every pass but never changes between passes.
                var alarmInputSelectionString = String.Join(",", Enum.GetValues(typeof(AlarmInputSelection))
                                                .OfType<AlarmInputSelection>()
                                                .Select(x => x.ToString())
                                                .ToArray());
                // Each zone starts out with the full list of selection names, and
                // SetAlarmInputSelection decides how that string is applied to zone index i.
                SetAlarmInputSelection(i, alarmInputSelectionString);
            }
        }
        #endregion

        #region ORM Properties
        /// <summary>
        /// The four EOL references split the zones into blocks of eight: Range1 covers zones 1 to
        /// 8, up to Range4 for zones 25 to 32. Each one is a many-to-one link stored in a column of
        /// the same name.
        /// </summary>
        [ManyToOne(ColumnName = "EOLRange1")]
        [IRDisplayName("EOL for Zones 1 to 8")]
        [IRDescription("Select End of Line Configuration for zones 1 to 8 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange1 { get; set; }

        [ManyToOne(ColumnName = "EOLRange2")]
        [IRDisplayName("EOL for Zones 9 to 16")]
        [IRDescription("Select End of Line Configuration for zones 9 to 16 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange2 { get; set; }

        [ManyToOne(ColumnName = "EOLRange3")]
        [IRDisplayName("EOL for Zones 17 to 24")]
        [IRDescription("Select End of Line Configuration for zones 17 to 24 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange3 { get; set; }

        [ManyToOne(ColumnName = "EOLRange4")]
        [IRDisplayName("EOL for Zones 25 to 32")]
        [IRDescription("Select End of Line Configuration for zones 25 to 32 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange4 { get; set; }

        #endregion

        #region Advanced Settings Tab
        /// <summary>
        /// Stored as a many-to-one link in the FeedbackAction column and also marked with
        /// Composition.
        /// </summary>
        [ManyToOne(ColumnName = "FeedbackAction")]
        [Composition]
        [IRDisplayName("OK Feedback action")]
        [IRCategory("Advanced Options")]
        [IRDescription("Allows an entity to be chosen to provide feedback for “OK” indication. \r\ne.g. A Siren Chirp, or an Auxiliary that controls a Beeper.")]
        public Action FeedbackAction { get; set; }

        /// <summary>
        /// Stored as a plain count with no conversion in this class. The name says hours, but the
        /// unit the value is read in depends on the peripheral family.
        /// </summary>
        [Column]
        [IRDisplayName("RF Poll Time")]
        [IRCategory("Advanced Options")]
        [IRDescription("The maximum amount of time an RF device can remain out of communication with the RF Expander Module. \r\nMinutes for Inovonics, Hours for Paradox/Visonic.")]
        public long RfPollTimeHours { get; set; }

        [Column]
        [IRDisplayName("US Jamming")]
        [IRCategory("Advanced Options")]
        [IRDescription("Enable US Jamming detection algorithm.")]
        public bool UsJamming { get; set; }

        /// <summary>
        /// Carries only a Column attribute, so unlike the other settings here it has no display
        /// name, category or description.
        /// </summary>
        [Column]
        public bool FastTimeout { get; set; }
        #endregion
    }
}
