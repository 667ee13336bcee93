/*
 * Holds alarm counts for display: one total, sixteen per-priority counters and a read-only flag
 * derived from the total. Each public value carries a Translation display-name attribute, whose
 * labels use the word "Alert".
 */
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class AlarmSummary
    {
        /// <summary>
        /// Every count starts at zero here, so HasAlarms starts false.
        /// </summary>
        public AlarmSummary()
        {
        }
        /// <summary>
        /// HasAlarms has no setter and is worked out on each read from AlarmCount alone. For
        /// example, AlarmCount 0 with AlarmCountPriority3 set to 5 still reads false.
        /// </summary>
        [Translation.IRDisplayName("Has Alerts")]
        public bool HasAlarms
        {
            get
            {
                return this.AlarmCount > 0;
            }

        }

        /// <summary>
        /// Nothing here keeps AlarmCount equal to the sum of the sixteen priority counts, so
        /// callers must set the total and each priority separately.
        /// </summary>
        [Translation.IRDisplayName("Alert Count")]
        public long AlarmCount { get; set; }

        /// <summary>
        /// Priorities 1 to 16 each have their own property. The labels pad the number to two
        /// digits, so they sort in order as text, "01" through "16".
        /// </summary>
        [Translation.IRDisplayName("Alert Count Priority 01")]
        public long AlarmCountPriority1 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 02")]
        public long AlarmCountPriority2 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 03")]
        public long AlarmCountPriority3 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 04")]
        public long AlarmCountPriority4 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 05")]
        public long AlarmCountPriority5 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 06")]
        public long AlarmCountPriority6 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 07")]
        public long AlarmCountPriority7 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 08")]
        public long AlarmCountPriority8 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 09")]
        public long AlarmCountPriority9 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 10")]
        public long AlarmCountPriority10 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 11")]
        public long AlarmCountPriority11 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 12")]
        public long AlarmCountPriority12 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 13")]
        public long AlarmCountPriority13 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 14")]
        public long AlarmCountPriority14 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 15")]
        public long AlarmCountPriority15 { get; set; }

        [Translation.IRDisplayName("Alert Count Priority 16")]
        public long AlarmCountPriority16 { get; set; }
    }

}
