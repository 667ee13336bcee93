/*
 * Holds the shared settings for reports that list permissions, and subclasses decide whether users
 * or permission groups may be the report's subjects. Each filter is stored as an XML string column
 * and exposed as a typed FilterExpression that is deserialized on every read and serialized on
 * every write. Before construction completes, the ability selection defaults to every ability
 * except None.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    public abstract class PermissionsReport : ReportConfiguration
    {
        public abstract bool AllowUsers();
        public abstract bool AllowPermissionGroups();

        protected PermissionsReport()
        {
        }

        /// <summary>
        /// Result rows are always typed as PermissionsReportResult, whichever subclass is used.
        /// </summary>
        public override Type ReportResultDataType
        {
            get { return typeof(PermissionsReportResult); }
        }

        [Column]
        [IRDisplayName("Permission Abilities To Include")]
        [CheckedComboBoxEditor(EnumType = typeof(PermissionAbilities), AllowSelectAll = true)]
        public string PermissionAbilitiesToInclude { get; set; }

        /// <summary>
        /// Backing column for UserFilter, which keeps no state of its own: each get deserializes
        /// this string again, so changes made to a returned filter reach the column only when the
        /// filter is assigned back through the setter.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string XmlUserFilterExpression { get; set; }
        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Users will be included in the report")]
        [IRDisplayName("User Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression UserFilter
        {
            get 
            {
                return SerializeHelper.DeserializeItem<FilterExpression>(XmlUserFilterExpression);
            }
            set 
            {
                XmlUserFilterExpression = SerializeHelper.SerializeItem<FilterExpression>(value);
            }
        }

        /// <summary>
        /// Persisted but hidden from the editor; per its description, inactive means expired or
        /// not-yet-started rows, judged when the report runs.
        /// </summary>
        [Column]
        [IRDisplayName("Exclude Inactive Permissions")]
        [Visibility(VisLevel.Hidden)]
        [IRDescription("When selected, 'inactive' permissions (ie expired / not started rows) permissions are not included in the report.\nBased on the time and system state when the report is run.")]
        public bool ExcludeNotInControllerPermissions { get; set; }

        [IRDisplayName("Include Permissions To Lists")]
        [Column]
        [IRDescription("When selected, permissions to list entities will be included in the results.")]
        public bool IncludePermissionsToLists { get; set; }

        [Column]
        [IRDisplayName("Include Permissions To Permission Groups")]
        [IRDescription("When selected, permissions to Permission Groups will be included in the results.")]
        public bool IncludePermissionsToPermissionGroups { get; set; }

        /// <summary>
        /// Backing column for EntityFilter, following the same read-and-write pattern as
        /// XmlUserFilterExpression.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string XmlEntityFilterExpression { get; set; }
        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which accessed Entities will be included in the report")]
        [IRDisplayName("Entity Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression EntityFilter
        {
            get
            {
                return SerializeHelper.DeserializeItem<FilterExpression>(XmlEntityFilterExpression);
            }
            set
            {
                XmlEntityFilterExpression = SerializeHelper.SerializeItem<FilterExpression>(value);
            }
        }

        #region OTHER

        protected override void Preconstructor()
        {
            base.Preconstructor();

            // Builds a comma-separated list of the enum's names, skipping None; if the enum held
            // None, Read and Write, the stored value would be "Read,Write".
            PermissionAbilitiesToInclude = string.Join(",", Enum.GetValues(typeof(PermissionAbilities)).OfType<PermissionAbilities>().Where(c => c != PermissionAbilities.None).Select(c => c.ToString()));
        }

        #endregion
    }
}
