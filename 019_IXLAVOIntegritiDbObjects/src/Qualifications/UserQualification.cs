/*
 * Stores a user qualification that links a custom field definition to a qualification
 * configuration. Access and warning checks for a user are handed to that configuration, along with
 * the field. Assigning the configuration also copies its type into a stored column, and saving is
 * refused unless both links are set.
 */
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Data.SqlClient;
using static IXLAVO.Integriti.DbObjects.Qualifications.QualificationConfiguration;

namespace IXLAVO.Integriti.DbObjects.Qualifications
{
    [Table]
    [TypeId(EntityType.UserQualification)]
    [EntityDisplayName("User Qualification", "User Qualifications")]
    public class UserQualification : GlobalEntity
    {
        /// <summary>
        /// Backing field for Configuration, so its setter can keep ConfigurationType in step.
        /// </summary>
        private QualificationConfiguration _configuration;

        protected override EntityType EntityType
        {
            get { return EntityType.UserQualification; }
        }

        [ManyToOne(ColumnName = "AssociatedField_ID")]
        [IRDisplayName("Associated Custom Field")]
        [IRDescription("The Custom Field Definition used to determine the "
                       + "state of this User Qualification for each user.")]
        public CustomFieldDefinition AssociatedField { get; set; }

        [ManyToOne(ColumnName = "QualificationConfiguration_ID")]        
        [Composition]
        [IRDescription("The configuration settings used for this User Qualification.")]
        public QualificationConfiguration Configuration
        {
            get { return _configuration; }
            set
            {
                _configuration = value;
                // A null configuration resets the stored type to 0. Assigning ConfigurationType
                // directly does not change Configuration, so the two can differ.
                ConfigurationType = value?.ConfigurationType ?? 0;
            }
        }

        [Column]
        [IRDisplayName("Configuration Type")]
        [IRDescription("The type of configuration used.")]
        public QualificationConfiguration.QualificationTypes ConfigurationType { get; set; }

        /// <summary>
        /// Returns whether the user is allowed access.
        /// </summary>
        public bool IsAccessPermitted(User user)
        {
            // Without a configuration, access is denied instead of throwing. A null
            // AssociatedField is still passed through.
            if (Configuration == null)
                return false;
            return Configuration.IsPermitted(user, AssociatedField);
        }

        public bool IsWarningDue(User user)
        {
            // The null check short-circuits, so a missing configuration means no warning is due.
            return Configuration != null && Configuration.IsWarningDue(user, AssociatedField);
        }


        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
            // Base validation runs first. The configuration is checked before the field, so when
            // both are missing only the configuration error is raised.
            if (Configuration == null)
            {
                throw new DataValidationException(TS.Translate("No Configuration found"));
            }
            else if (AssociatedField == null)
            {
                throw new DataValidationException(TS.Translate("No associated Custom Field found"));
            }
        }

    }
}
