/*
 * Adds stored configuration flags and default-module references to the control module, as one part
 * of a partial class. Each Boolean marked Column maps to a database column through the ORM. The
 * two module references use ManyToOne with named foreign-key columns, so they are typed as related
 * objects rather than raw IDs. The display-name, description and category attributes supply the
 * label and grouping for each property. Every member is a plain auto-property with no validation
 * or logic.
 */
using System;
using System.Linq;
using System.Timers;
using System.ComponentModel.DataAnnotations;

using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Time Report

        /// <summary>
        /// Saturday and Holiday are only stored flags. Nothing here reads them to decide when a
        /// report is sent.
        /// </summary>
        [IRDisplayName("Saturday")]
        [IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Saturdays")]
        [Column]
        [IRCategory("Time Report")]
        public Boolean Saturday { get; set; }

        [IRDisplayName("Holiday")]
        [IRDescription("Select if the Periodic test Report will be sent to the Monitoring Station on Holidays")]
        [Column]
        [IRCategory("Time Report")]
        public Boolean Holiday { get; set; }
        #endregion

        /// <summary>
        /// Stored through the DefaultReader_ID column and typed as the LANModuleBase base, so any
        /// LAN module subtype can be assigned. Unlike its neighbours, it has no display name or
        /// category attribute.
        /// </summary>
        [ManyToOne(ColumnName = "DefaultReader_ID")]
        [IRDescription("Default reader for learning cards")]
        public LANModuleBase DefaultReaderModule { get; set; }

        /// <summary>
        /// Typing this as RadioExpanderModule limits it to radio expanders. The explicit column
        /// name keeps the schema the same if the property is renamed.
        /// </summary>
        [IRCategory("Default Modules")]
        [IRDisplayName("Default RF Reader")]
        [IRDescription("Defines the default RF Expander Module that will be used for enrolling Wireless Remotes. ")]
        [ManyToOne(ColumnName = "DefaultRadioExpander_ID")]
        public RadioExpanderModule DefaultRFModule { get; set; }


        /// <summary>
        /// The order of the attributes differs between properties but has no effect. Grouping comes
        /// only from the IRCategory value.
        /// </summary>
        [IRCategory("General Behaviour")]
        [Column]
        [IRDisplayName("Override EOL")]
        [IRDescription("Override rex/ren eol for all doors, i.e. simple NO switch")]
        public Boolean OverrideEOL { get; set; }

        [IRCategory("General Behaviour")]
        [Column]
        [IRDescription("Force Input Review.  Overrides any Input 'No Review' settings forcing all Inputs to log activity to Review.")]
        [IRDisplayName("Force Input Review")]
        public Boolean ForceReview { get; set; }


        /// <summary>
        /// Only stores whether duress by PIN+1 is enabled. No PIN arithmetic is done in this class.
        /// </summary>
        [IRDisplayName("Pin+1 Duress")]
        [IRCategory("General Behaviour")]
        [Column]
        [IRDescription("PIN+1 Duress.  Enables any security PIN Code to be incremented by 1 to generate a Duress Alarm at a Terminal. \r\ne.g. Normal PIN is 1234.   Use 1235 for Duress.")]
        public Boolean Duress { get; set; }

        [IRDescription("Suppress review about user location changes (Used by software for muster reporting etc.)")]
        [Column]
        [IRDisplayName("Suppress Location Review")]
        [IRCategory("General Behaviour")]
        public Boolean SuppressLocationReview { get; set; }

        [IRDisplayName("Prevent Keypad Editing")]
        [IRDescription("When enabled, programming changes are not allowed from the keypad.")]
        [Column]
        [IRCategory("General Behaviour")]
        public Boolean PreventKeypadEditing { get; set; }

        /// <summary>
        /// Tagged with required firmware version 21.0, the same tag as SuppressTimePeriodReview
        /// below.
        /// </summary>
        [RequiredFirmwareVersion("21.0")]
        [IRDisplayName("Only Essential Http")]
        [IRDescription("If set, disables all non-essential Http communication.")]
        [IRCategory("General Behaviour")]
        [Column]
        public Boolean OnlyEssentialHttp { get; set; }


        /// <summary>
        /// Suppress review for all Time Periods
        /// </summary>
        [IRDisplayName("Suppress Review for All Time Periods")]
        [IRDescription("If set, suppresses review for all Time Periods from being generated (e.g. when Time Periods become Valid/Invalid). Note: Disabling this option allows individual Time Period's 'Suppress Review' option to enable/disable its review.")]
        [IRCategory("General Behaviour")]
        [Column]
        [RequiredFirmwareVersion("21.0")]
        public Boolean SuppressTimePeriodReview { get;set; }
    }
}
