/*
 * Defines persisted qualification configurations that decide, for a user and a custom field,
 * whether access is permitted and whether a warning is due. The abstract base holds the key and
 * the action strings shared by every kind, and leaves the type tag, the accepted field editor
 * types and the two checks to subclasses. ExpiringQualification reads the user's stored value for
 * the field as an expiry moment. It compares that moment with the current UTC time, either as is
 * or shifted forward by a warning period kept as a tick count.
 */
namespace IXLAVO.Integriti.DbObjects.Qualifications
{
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.ComponentModel;
    using IXLAVO.Util;

    [Table]
    public abstract class QualificationConfiguration : DBObject
    {
        private Guid id;
        private string warning;
        private string expiration;

        /// <summary>
        /// Each new instance gets a fresh Guid, so configurations built in memory do not share a
        /// key unless ID is assigned afterwards.
        /// </summary>
        public QualificationConfiguration()
        {
            this.ID = Guid.NewGuid();
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum QualificationTypes
        {
            [IRDescription("(None)")]
            None,

            [IRDescription("Expiring Qualification")]
            ExpiringQualification,

            [IRDescription("Credit Qualification")]
            CreditQualification
        }

        [PrimaryKey]
        public Guid ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        [IRDescription("The type of configuration used.")]
        public abstract QualificationTypes ConfigurationType { get; }

        [IRDisplayName("Warning Actions")]
        [IRDescription("The action to take when this qualification has a warning for a user.")]
        [Column(FieldType = DbType.String)]
        public string WarningActions
        {
            get
            {
                return this.warning;
            }

            set
            {
                this.warning = value;
            }
        }

        [IRDisplayName("Expiration Actions")]
        [IRDescription("The action to take when this qualification expires for a user.")]
        [Column(FieldType = DbType.String)]
        public string ExpirationActions
        {
            get
            {
                return this.expiration;
            }

            set
            {
                this.expiration = value;
            }
        }

        [IRDisplayName("Direct Action")]
        [Column(FieldType = DbType.String)]
        public string DirectAction { get; set; }

        [IRDisplayName("Event Engine Action")]
        [Column(FieldType = DbType.String)]
        public string EventEngineAction { get; set; }

        [IRDescription("The field type used by this Configuration.")]
        public abstract List<CustomFieldEditorType> ValidTypes { get; }

        /// <summary>
        /// Subclasses decide from the user's stored value for the given field whether the
        /// qualification currently holds; IsWarningDue answers the separate question of whether
        /// that value is close enough to trigger the warning actions.
        /// </summary>
        public abstract bool IsPermitted(User user, CustomFieldDefinition field);

        public abstract bool IsWarningDue(User user, CustomFieldDefinition field);
    }

    /// <summary>
    /// The class is tagged with the same enum value that its ConfigurationType returns, so the two
    /// must be kept in step if either changes.
    /// </summary>
    [TypeId(QualificationConfiguration.QualificationTypes.ExpiringQualification)]
    [Union]
    public class ExpiringQualification : QualificationConfiguration
    {
        /// <summary>
        /// Single backing store for both WarningTime and WarningTimeTicks; the TimeSpan property is
        /// only a view over this tick count.
        /// </summary>
        private long _WarningTimeTicks;

        public ExpiringQualification()
            :base()
        {
        }

        [IRDescription("The type of configuration used.")]
        public override QualificationTypes ConfigurationType
        {
            get { return QualificationTypes.ExpiringQualification; }
        }

        [IRDisplayName("Warning Time")]
        [IRDescription("Enter a Timer period in Days, Hours, Minutes and Seconds to determine when the warning for this action will occur.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 429496729500, EditMask = @"dd 'days,' hh 'hours' mm 'mins' ss.f 'secs'")]
        [PersistedProperty("TimeTicks"), Visibility(VisLevel.Default_WithAutoExpand)]
        public TimeSpan WarningTime
        {
            get
            {
                // Converts on every read; for example, a stored 864000000000 ticks yields a period
                // of exactly one day.
                return TimeSpan.FromTicks(this.WarningTimeTicks);
            }
            set
            {
                this.WarningTimeTicks = value.Ticks;
            }
        }

        [IRDescription("The field type used by this Configuration.")]
        public override List<CustomFieldEditorType> ValidTypes
        {
            get
            {
                // A new list is built on each read, so a caller that edits it does not change what
                // other callers see; only DateTime and Date editor fields are accepted.
                return new List<CustomFieldEditorType>()
                {
                    CustomFieldEditorType.DateTime,
                    CustomFieldEditorType.Date
                };
            }
        }

        /// <summary>
        /// This is the mapped column; WarningTime reads and writes through it.
        /// </summary>
        [Column]
        public long WarningTimeTicks
        {
            get
            {
                return this._WarningTimeTicks;
            }

            set
            {
                this._WarningTimeTicks = value;
            }
        }

        public override bool IsPermitted(User user, CustomFieldDefinition field)
        {
            // The value is fetched by field ID as an object, and its runtime type decides which
            // comparison applies.
            object time = user.CustomFieldAccessor.GetValue(field.ID);
            // A missing value, or one that fails the date-type check, means not permitted.
            if (time == null || !Misc.IsAnyDateTimeType(time.GetType()))
                return false;

            // An expiry strictly before now fails; one equal to or later than now passes.
            if (time is DateTimeOffset && ((DateTimeOffset)time) < DateTimeOffset.UtcNow)
                return false;

            // A DateTime is compared with DateTime.UtcNow as is, without looking at its Kind.
            if (time is DateTime && ((DateTime)time) < DateTime.UtcNow)
                return false;

            // Reached by a future DateTime or DateTimeOffset, and also by any value that passes
            // the date-type check without being either of those two types.
            return true;
        }

        public override bool IsWarningDue(User user, CustomFieldDefinition field)
        {
            object time = user.CustomFieldAccessor.GetValue(field.ID);
            // Unlike IsPermitted, there is no date-type check here; a non-null value of another
            // type matches neither branch and gives false.
            if (time == null)
                return false;

            // True when the expiry falls before now plus the warning period. With a WarningTime of
            // 7 days, an expiry 3 days ahead gives true, one 10 days ahead gives false, and an
            // expiry already past also gives true.
            if (time is DateTimeOffset && ((DateTimeOffset)time) < DateTimeOffset.UtcNow + this.WarningTime)
                return true;

            if (time is DateTime && ((DateTime)time) < DateTime.UtcNow + this.WarningTime)
                return true;

            return false;
        }
    }
}
