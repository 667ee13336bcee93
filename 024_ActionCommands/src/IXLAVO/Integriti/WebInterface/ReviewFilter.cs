/*
 * Review query parameters whose value equality lets ReviewCache tell whether a request changed the
 * filter.
 */
namespace IXLAVO.Integriti.WebInterface
{
    using System;

    /// <summary>
    /// A review filter
    /// </summary>
    public class ReviewFilter
    {
        public DateTime DateFrom;

        public DateTime DateTo;

        public string MessageFilter;

        public string CategoryFilter;

        /// <summary>
        /// Dates start at DateTime's default value and the text fields at empty strings rather than
        /// null.
        /// </summary>
        public ReviewFilter()
        {
            this.DateFrom = new DateTime();
            this.DateTo = new DateTime();
            this.MessageFilter = "";
            this.CategoryFilter = "";
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (!(obj is ReviewFilter filter))
            {
                return false;
            }

            // All four fields must match; DateTime.Equals compares ticks only, so a Local and a
            // Utc value with the same ticks count as equal.
            return this.DateFrom.Equals(filter.DateFrom) && this.DateTo.Equals(filter.DateTo) && this.MessageFilter.Equals(filter.MessageFilter) && this.CategoryFilter.Equals(filter.CategoryFilter);
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields through a tuple, which keeps the hash consistent with
            // Equals.
            return (this.DateFrom, this.DateTo, this.MessageFilter, this.CategoryFilter).GetHashCode();
        }
    }
}
