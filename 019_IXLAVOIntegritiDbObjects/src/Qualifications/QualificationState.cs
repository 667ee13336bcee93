using System;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Qualifications
{
    [Table]
    [Index("Ix_User_Qualification", true, "AssociatedUser", "AssociatedQualification")]
    public class QualificationState : ORM.DBObject
    {
        public QualificationState()
        {
            // The ID is generated here rather than by the database, so a new row has a key before
            // it is saved.
            ID = Guid.NewGuid();
            Expired = false;
            Warning = false;
        }

        /// <summary>
        /// Index Ix_User_Qualification is unique, so only one state row may exist per user and
        /// qualification pair.
        /// </summary>
        public QualificationState(User user, UserQualification qualification)
            : this()
        {
            AssociatedUser = user;
            AssociatedQualification = qualification;
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [ManyToOne(ColumnName = "TUser_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public User AssociatedUser { get; set; }

        [ManyToOne(ColumnName = "UserQualification_ID", NotEnforced = true)]
        public UserQualification AssociatedQualification { get; set; }

        [Column]
        public bool Expired { get; set; }

        [Column]
        public bool Warning { get; set; }

        [Column]
        public bool PreventSignOnDirect { get; set; }

        [Column]
        public bool PreventSignOnViaEventEngine { get; set; }

        /// <summary>
        /// This will update the state of the expired flag, it will return true only when the flag has changed and is now set.
        /// </summary>
        public bool UpdateExpiryState()
        {
            // Expired is the inverse of IsAccessPermitted, so any reason that call denies access
            // counts as expired, not only a passed date. AssociatedQualification must be set
            // first; the parameterless constructor leaves it null.
            var newValue = !AssociatedQualification.IsAccessPermitted(AssociatedUser);

            // An unchanged value returns false, so callers react only to transitions.
            if (Expired == newValue) return false;

            Expired = newValue;
            // Clearing the flag also returns false; only a false-to-true change reports.
            return Expired;
        }

        /// <summary>
        /// This will calculate the state of the warning flag, it will return true only when the flag has changed and is now set.
        /// </summary>
        public bool UpdateWarningState()
        {
            var newValue = AssociatedQualification.IsWarningDue(AssociatedUser);

            if (Warning == newValue) return false;
            
            Warning = newValue;
            return Warning;
        }
    }
}
