/*
 * Declares part of MenuGroup as a set of on/off permission flags, each a bool property tagged for
 * column mapping and given a display name, description and category, so the flags can be listed
 * under "Sub Menu Items" or "Area Control Permissions".
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel.DataAnnotations;
    using IXLAVO.Util.Translation;
    using IXLAVO.ORM.Mapping;


    /// <summary>
    /// A menu group is a way that we can group menus together to let users have access to a particular set of functionality
    /// </summary>
    public partial class MenuGroup : GlobalEntity
    {
        #region "Sub Menu Items"

        /// <summary>
        /// Every sub-menu flag repeats the exact category text "Sub Menu Items". A new flag must
        /// use the same string to be listed with these.
        /// </summary>
        [Column()]
        [IRDisplayName("Review")]
        [IRDescription("Allows access to the controller review history.")]
        [IRCategory("Sub Menu Items")]
        public bool SubReview { get; set; }


        [Column()]
        [IRDisplayName("Date / Time")]
        [IRDescription("Allows access to modify the current controller time and date.")]
        [IRCategory("Sub Menu Items")]
        public bool SubDateTime { get; set; }


        /// <summary>
        /// Each flag pairs a short display name with a longer description. Changing either text
        /// affects only how the flag is labelled, not the property it belongs to.
        /// </summary>
        [Column()]
        [IRDisplayName("Time Periods")]
        [IRDescription("Allows access to modify time periods.")]
        [IRCategory("Sub Menu Items")]
        public bool SubTimePeriods { get; set; }


        [Column()]
        [IRDisplayName("Schedules")]
        [IRDescription("Allows access to modify the schedules.")]
        [IRCategory("Sub Menu Items")]
        public bool SubSchedule { get; set; }


        [Column()]
        [IRDisplayName("Holidays")]
        [IRDescription("Allows access to modify the holidays.")]
        [IRCategory("Sub Menu Items")]
        public bool SubHoliday { get; set; }


        [Column()]
        [IRDisplayName("LCD Messages")]
        [IRDescription("Allows access to modify the custom LCD messages.")]
        [IRCategory("Sub Menu Items")]
        public bool SubLCDMessages { get; set; }


        [Column()]
        [IRDisplayName("Card Formats")]
        [IRDescription("Allows access to modify the controllers supported card formats.")]
        [IRCategory("Sub Menu Items")]
        public bool SubCardFormat { get; set; }


        [Column()]
        [IRDisplayName("Card Templates")]
        [IRDescription("Allows access to modify the card templates.")]
        [IRCategory("Sub Menu Items")]
        public bool SubCardTemplate { get; set; }


        /// <summary>
        /// The display name "Soak" differs from the property name SubSpfSoak, so searching by the
        /// label will not find the property.
        /// </summary>
        [Column()]
        [IRDisplayName("Soak")]
        [IRDescription("Allows access to SOAK test.")]
        [IRCategory("Sub Menu Items")]
        public bool SubSpfSoak { get; set; }


        #endregion

        #region "Area Control Permissions"

        /// <summary>
        /// Area control flags use a separate category string. They list apart from the sub-menu
        /// flags even though both groups live in this one partial class.
        /// </summary>
        [Column()]
        [IRDisplayName("Initiate Defer")]
        [IRDescription("User will initiate a deferred Area Off operation if turning off an Area defined as a “Defer” Area.")]
        [IRCategory("Area Control Permissions")]
        public bool AreaControlInitiateDefer { get; set; }


        /// <summary>
        /// This flag only records the permission.
        /// </summary>
        [Column()]
        [IRDisplayName("Isolate On Exit")]
        [IRDescription("Unsealed Inputs will automatically be Isolated on Area Arming.")]
        [IRCategory("Area Control Permissions")]
        public bool AreaControlIsolateOnExit { get; set; }
        #endregion
    }
}
