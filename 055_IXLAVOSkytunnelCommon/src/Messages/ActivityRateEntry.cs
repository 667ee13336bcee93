/*
 * Holds one activity rate as a type paired with a count; both are plain settable values with no
 * checks.
 */
using System;


namespace IXLAVO.Skytunnel.Common.Messages
{
    public class ActivityRateEntry
    {
        ActivityRateTypes mType;
        /// <summary>
        /// Defaults to zero, and negative values are accepted.
        /// </summary>
        int mCount;

        public ActivityRateEntry()
        {
        }

        public ActivityRateTypes Type
        {
            get { return mType; }
            set { mType = value; }
        }

        public int Count
        {
            get { return mCount; }
            set { mCount = value; }
        }
    }
}
