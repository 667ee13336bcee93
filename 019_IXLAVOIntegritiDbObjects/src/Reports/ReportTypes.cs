/*
 * Kinds of report, numbered by declaration order from None at 0. The type names
 * EnumDescriptionTypeConverter as its converter, and every member but the last two carries an
 * IRDescription text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ReportTypes
    {
        [IRDescription("(None)")]
        None = 0,
        [IRDescription("Filtered Data Report")]
        FilteredData,
        [IRDescription("Permissions: User Report")]
        UserPermissions,
        [IRDescription("Time On Site Report")]
        TimeOnSite,
        [IRDescription("Muster Report")]
        Muster,
        [IRDescription("User Access Report")]
        UserAccess,
        [IRDescription("Audit Report")]
        Audit,
        [IRDescription("Alarm Communications")]
        AlarmReporting,
        [IRDescription("Permissions: Entity Report")]
        EntityPermissions,
        [IRDescription("Permissions: Permission Group Report")]
        PermissionGroupPermissions,
        [IRDescription("Card History")]
        CardHistory,
        [IRDescription("Advanced Report")]
        AdvancedCustomReport,
        [IRDescription("List Contents Report")]
        ListContentsReport,
        [IRDescription("X Reference Report")]
        XReference,
        /// <summary>
        /// ContactTrace is 14. Modification, which follows it, is 15 and has no IRDescription text.
        /// </summary>
        [IRDescription("Contact Trace Report")]
        ContactTrace,
        // Named by the client's report viewer: its records are kept as received.
        Modification,
        /// <summary>
        /// An alias with Audit's value, 6, so Audit and AuditReport compare equal. Turning 6 back
        /// into a name may give either one.
        /// </summary>
        AuditReport = Audit
    }
}
