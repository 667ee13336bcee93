/*
 * Holds the settings of a trigger that reacts to reviews: a filter expression plus a rule that
 * limits which users it fires for. LoadSettingsFrom copies these settings from another trigger
 * after the base settings. IsPropertyVisible hides the permission-group choice unless the match
 * mode uses it. ToString shows the filter as text.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.Common.Scheduler
{
    public class ReviewTrigger : TriggerBase
    {
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum UserMatchModes
        {
            [IRDescriptionAttribute("Any User")]
            AnyUser,

            [IRDescriptionAttribute("Context Specific User")]
            ContextSpecificUser,

            [IRDescriptionAttribute("Matching Primary Permission Group")]
            MatchingPrimaryPermissionGroup
        }


        /// <summary>
        /// Starts as an empty list, so readers need no null check unless it is later set to null.
        /// </summary>
        public List<long> TriggerDBFilterIDs { get; set; } = new List<long>();

        public FilterExpression FilterStack { get; set; }


        [IRDescriptionAttribute("Allows this trigger to only fire for certain users.\r\nNOTE: The 'Context Specific User' Match Mode is only applicable when triggering something containing a User, such as Guard Tours. This option will not work for contexts where a User isn't available.")]
        [IRDisplayNameAttribute("User Match Mode")]
        [IRCategoryAttribute("Options")]
        public UserMatchModes UserMatchMode { get; set; }

        [IRDisplayNameAttribute("Specific Primary Permission Group")]
        [IRCategoryAttribute("Options")]
        [IRDescriptionAttribute("")]
        public SerializedEntityRef<PermissionGroup> UserPermissionGroup { get; set; }

        public override void LoadSettingsFrom(TriggerBase loadFrom)
        {
            base.LoadSettingsFrom(loadFrom);

            var loadTrigger = loadFrom as ReviewTrigger;
            // A trigger of any other type passes on only the base settings, and the fields below
            // keep their current values.
            if (loadTrigger == null)
                return;

            this.FilterStack = loadTrigger.FilterStack;
            this.UserMatchMode = loadTrigger.UserMatchMode;
            this.UserPermissionGroup = loadTrigger.UserPermissionGroup;
        }

        public override string TriggerType()
        {
            return "Review";
        }

        public override bool IsPropertyVisible(string propertyName)
        {
            // The group picker matters only in MatchingPrimaryPermissionGroup mode, so AnyUser and
            // ContextSpecificUser hide it. Every other property falls through to the base
            // visibility rule.
            if (this.UserMatchMode != UserMatchModes.MatchingPrimaryPermissionGroup)
            {
                if (propertyName.Equals("UserPermissionGroup"))
                    return false;
            }

            return base.IsPropertyVisible(propertyName);
        }


        public override string ToString()
        {
            // Empty if FilterStack was never set.
            return FilterStack?.ToString() ?? string.Empty;
        }
    }
}
