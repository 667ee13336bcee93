/*
 * Declares part of the ControlModule settings as plain auto-properties whose behaviour comes only
 * from their attributes. DefaultValue and Browsable shape how property grids show and reset each
 * value, and Range bounds the report hour through DataAnnotations validation. PropertyData gives
 * each property a distinct number and sometimes a description, while Translation attaches a phrase
 * key; nothing in this file reads those attributes.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
using System.Linq;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Control Module
    /// </summary>
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Range(0, 24) makes DataAnnotations validation reject values above 24 even though a byte
        /// can hold up to 255; both ends are inclusive, so 24 passes.
        /// </summary>
        [DefaultValue(0)]
        [Range(0, 24)]
        [PropertyData(4, "Hello")]
        public byte TimeReportHour { get; set; }

        #region TOD
        /// <summary>
        /// The eight day flags, Sunday through Holiday, take consecutive PropertyData numbers 51 to
        /// 58, and DefaultValue(false) matches each bool's own initial value.
        /// </summary>
        [DefaultValue(false)]
        [PropertyData(51)]
        public bool Sunday { get; set; }

        [DefaultValue(false)]
        [PropertyData(52)]
        public bool Monday { get; set; }

        [DefaultValue(false)]
        [PropertyData(53)]
        public bool Tuesday { get; set; }

        [DefaultValue(false)]
        [PropertyData(54)]
        public bool Wednesday { get; set; }

        [DefaultValue(false)]
        [PropertyData(55)]
        public bool Thursday { get; set; }

        [DefaultValue(false)]
        [PropertyData(56)]
        public bool Friday { get; set; }

        [DefaultValue(false)]
        [PropertyData(57)]
        public bool Saturday { get; set; }

        [DefaultValue(false)]
        [PropertyData(58)]
        public bool Holiday { get; set; }
        #endregion

        #region Primary Interface

        /// <summary>
        /// Browsable(false) hides this module reference from property grids, and with no
        /// DefaultValue its starting value is simply null.
        /// </summary>
        [Browsable(false)]
        [PropertyData(101)]
        public LANModuleBase DefaultReaderModule { get; set; }

        [Browsable(false)]
        [PropertyData(102)]
        public RadioExpanderModule DefaultRFModule { get; set; }

        /// <summary>
        /// The override, review and duress flags use PropertyData numbers 106 to 108, and each also
        /// carries a Translation phrase key.
        /// </summary>
        [DefaultValue(false)]
        [PropertyData(106, "Treat all locations as UNSECURE until there is real activity at the location. Timers seeded from output or input states within this CM will not force a location under review.")]
        [Translation(Phrases.Translation.Override_eol)]
        public bool OverrideEOL { get; set; }

        [DefaultValue(false)]
        [PropertyData(107, "Force all locations under test")]
        [Translation(Phrases.Translation.Force_test_)]
        public bool ForceReview { get; set; }

        [DefaultValue(false)]
        [PropertyData(108)]
        [Translation(Phrases.Translation.Duress)]
        public bool Duress { get; set; }
        #endregion

        [DefaultValue(false)]
        [PropertyData(61)]
        public bool SuppressLocationReview { get; set; }

        /// <summary>
        /// Only this property passes serialiseIfRequirementsFail: false to PropertyData, so any
        /// change to its serialisation depends on how that attribute is handled.
        /// </summary>
        [DefaultValue(false)]
        [PropertyData(42, "This causes this module to behave in a legacy manner ever effected by issue IRCBAU-1027, which observers of the Control Module are not aware of the difference in behaviour.", serialiseIfRequirementsFail: false)]
        [Translation(Phrases.Translation.Prevent_keypad_programming)]
        public bool PreventKeypadEditing { get; set; }
    }
}
