/*
 * Groups timed periods under a named table; each period adds its own ID and its owning table's ID
 * to the shared window and day flags.
 */
using System.Collections.Generic;

namespace SaltoPlugin
{
    public class SaltoDBTimedPeriodTable
    {
        public SaltoDBTimedPeriodTable()
        {
        }

        public string TimedPeriodTableID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The constructor leaves this list null until it is assigned.
        /// </summary>
        public List<SaltoDBTimedPeriod> SaltoDBTimedPeriodList { get; set; }
    }

    public class SaltoDBTimedPeriod : SaltoAbstractTimePeriod
    {
        public string TimedPeriodID { get; set; }
        public string TimedPeriodTableID { get; set; }
    }
}
