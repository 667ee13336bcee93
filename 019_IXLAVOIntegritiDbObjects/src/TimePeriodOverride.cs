/*
 * Persisted row holding a start and end moment, a description and a composed list of
 * TimePeriodElement entries. Preconstructor gives Periods an empty list, and ValidateBeforeSave
 * blocks saving unless the start comes strictly before the end.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class TimePeriodOverride : DBObject
    {
        public TimePeriodOverride()
        {
            // Each new instance gets a fresh random key, so callers need not assign one before
            // saving.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [DisplayName("Start Time"), Column]
        public DateTime StartDateTime { get; set; }

        [DisplayName("End Time"), Column]
        public DateTime EndDateTime { get; set; }

        [DisplayName("Description"), Column]
        public string Description { get; set; }

        [Composition]
        [Category("Details")]
        [IRDisplayName("Periods")]
        [IRDescription("Select the days of the week the selected start and end time will be valid on")]
        [OneToMany]
        public List<TimePeriodElement> Periods { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();

            // Starting with an empty list rather than null lets callers add elements without a
            // null check.
            Periods = new List<TimePeriodElement>();
        }

        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // The >= check also rejects equal values, so 09:00 to 09:00 throws as well.
            if (StartDateTime >= EndDateTime)
            {
                throw new DataValidationException(TS.Translate("Start Date Time must be before End Date Time"));
            }
        }

        public override string ToString()
        {
            return TS.TranslateFS("{0} to {1} ({2})", StartDateTime,
                EndDateTime,
                Description);
        }
    }
}
