/*
 * Mutable record of a review's numeric, time, text, nested parameter and byte fields, mapped by
 * RegisterReviewParameterObject onto the "driverreview" composite. Fields are public and are read
 * and written directly, with no properties or logic.
 */
using static IXLAVO.ORM.Driver.PostgreSQL.ParameterManager;
using System;

namespace Singletons
{
    class ReviewParameterRecord
    {
        public int ReviewId;
        public long CaseId;
        public int StatusCode;
        public short Priority;
        public short Severity;
        public int Sequence;
        public long CreatedTicks;
        public long UpdatedTicks;
        public long ExpiryTicks;
        public long SourceId;
        public long TargetId;
        public long ParentId;
        public int Attempts;
        public double Score;
        /// <summary>
        /// Non-numeric fields start at empty or minimum values instead of null, so a new record can
        /// be read without null checks.
        /// </summary>
        public Guid ReviewGuid = Guid.Empty;
        public DateTime CreatedAt = DateTime.MinValue;
        public DateTime UpdatedAt = DateTime.MinValue;
        public DateTime ReviewDate = DateTime.MinValue;
        public string ReviewerName = "";
        public string Comment = "";
        public ParameterObject PrimaryParameters = new ParameterObject();
        public ParameterObject SecondaryParameters = new ParameterObject();
        /// <summary>
        /// Empty array, not null, until an attachment is assigned.
        /// </summary>
        public byte[] Attachment = new byte[0];
    }
}
