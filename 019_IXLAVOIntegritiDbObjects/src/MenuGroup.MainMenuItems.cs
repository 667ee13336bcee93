/*
 * Declares one part of the MenuGroup entity: boolean permission flags that say which terminal
 * menus a user in the group may open. Each flag carries translatable Category, Display and
 * Description attributes plus Column, and the aliases above shorten those attribute names. The
 * flags fall into two Category groups, main menu items and sub menu items. Each flag is
 * independent, and nothing in this part checks one flag against another.
 */
using Category = IXLAVO.Util.Translation.IRCategoryAttribute;
using Column = IXLAVO.ORM.Mapping.ColumnAttribute;
using Description = IXLAVO.Util.Translation.IRDescriptionAttribute;
using Display = IXLAVO.Util.Translation.IRDisplayNameAttribute;
using EntityDisplay = IXLAVO.Util.Translation.EntityDisplayNameAttribute;
using Key = System.ComponentModel.DataAnnotations.KeyAttribute;
using Required = System.ComponentModel.DataAnnotations.RequiredAttribute;
using Table = IXLAVO.ORM.Mapping.TableAttribute;
using TypeId = IXLAVO.ORM.Mapping.TypeIdAttribute;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class MenuGroup : GlobalEntity
    {
        #region Main Menu Items

        /// <summary>
        /// Every flag in this region repeats the Category text "Main Menu Items", and that text,
        /// not the region directive, is what sets them apart from the sub menu flags below.
        /// </summary>
        [Category("Main Menu Items"), Display("Control"), Description("The user has access to the control menu."), Column]
        public bool MainControl { get; set; }

        [Category("Main Menu Items"), Display("Lists"), Description("The user has access to the lists menu."), Column]
        public bool MainLists { get; set; }

        [Category("Main Menu Items"), Display("Groups"), Description("The user has access to the groups menu."), Column]
        public bool MainGroups { get; set; }

        [Category("Main Menu Items"), Display("Edit Input Count"), Description("The user has access to the edit input count menu."), Column]
        public bool EditInputCount { get; set; }

        [Category("Main Menu Items"), Display("Edit User Count"), Description("The user has access to the edit user count menu."), Column]
        public bool EditUserCount { get; set; }

        [Category("Main Menu Items"), Display("RF Remote"), Description("The user has access to the RF remote menu."), Column]
        public bool RFRemote { get; set; }

        /// <summary>
        /// Unlike the other flags, this one covers every testing menu item at once rather than a
        /// single menu.
        /// </summary>
        [Category("Main Menu Items"), Display("Full Test Suite Allowed"), Description("The user has access to all of the testing menu items (inputs, auxiliaries, sirens, batteries, etc…)."), Column]
        public bool FullTestSuite { get; set; }

        /// <summary>
        /// The Description makes this depend on PIN editing being allowed, but no code in this
        /// class ties it to another flag.
        /// </summary>
        [Category("Main Menu Items"), Display("Alter Any PIN"), Description("If pin editing is allowed, the user is permitted to modify all pins"), Column]
        public bool AlterAnyPin { get; set; }
        /// <summary>
        /// Per its Description, this covers the user's own PIN only, not their own permissions.
        /// </summary>
        [Category("Main Menu Items"), Display("Edit Own PIN"), Description("Allows a user to only edit their own PIN (but not their own permissions)"), Column]
        public bool EditOwnPin { get; set; }

        #endregion

        #region Sub Menu Items

        /// <summary>
        /// The Display label "Edit Users" does not match the property name SubUserCodes.
        /// </summary>
        [Category("Sub Menu Items"), Display("Edit Users"), Description("Allows access to modify user programming from a terminal"), Column]
        public bool SubUserCodes { get; set; }

        [Category("Sub Menu Items"), Display("User Groups"), Description("Allows access to modify user groups from a terminal"), Column]
        public bool SubUserGroups { get; set; }

        #endregion
    }
}
