using Emulator;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class parent
    /// </summary>
    public class ReviewParent
    {
        #region Member Attributes

        /// <summary>
        /// Every typed property in a descendant reads and writes a field of this one payload, so
        /// the descendant's fields share storage with it and only the fields for ReviewType are
        /// meaningful.
        /// </summary>
        protected REVIEW_DATA_T m_reviewData;
        protected REV_CLASS_FLAGS_T m_classFlags;
        protected RLEVEL_T m_level;
        protected IRR_PRIORITY_T m_priority;
        public TSTAMP_T m_timeStamp;

        #endregion

        #region Properties

        /// <summary>
        /// The review type ecaptured by this class
        /// </summary>
        public REVIEW_TYPE_T ReviewType { get; private set; }

        /// <summary>
        /// Review data payload 
        /// </summary>
        public REVIEW_DATA_T ReviewData { get { return m_reviewData; } }

        /// <summary>
        /// The class flags
        /// </summary>
        public REV_CLASS_FLAGS_T ClassFlags { get { return m_classFlags; } }

        /// <summary>
        /// The review level
        /// </summary>
        public RLEVEL_T Level { get { return m_level; } }

        /// <summary>
        /// The priority
        /// </summary>
        public IRR_PRIORITY_T Priority { get { return m_priority; } }

        /// <summary>
        /// The Timestamp
        /// </summary>
        public TSTAMP_T TimeStamp { get { return m_timeStamp; } set { m_timeStamp = value; } }

        #endregion


        #region Functions

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rt">Review type enumeration</param>
        protected ReviewParent(REVIEW_TYPE_T rt, REV_CLASS_FLAGS_T classFlag, RLEVEL_T level)
        {
            // Starting from the default payload means any field a descendant never sets goes out
            // as zero.
            m_reviewData = default(REVIEW_DATA_T);
            ReviewType = rt;
            m_classFlags = classFlag;
            // Priority starts at zero and no shown code changes it, so every review carries this
            // value into the packet.
            m_priority = 0;
            m_level = level;
        }

        /// <summary>
        /// Virtual voidg GetText
        /// </summary>
        /// <returns></returns>
        public virtual string GetText(ControllerBase c)
        {
            // Descendants that do not override this send this placeholder as the review text.
            return "Emulator: text Not implemented in descendant";
        }

        /// <summary>
        /// Angle brackets are used for the long-name placeholders that UserAccessReview
        /// substitutes.
        /// </summary>
        protected string GetBracketEntityName(ENTITY_T e, ControllerBase c)
        {
            return "<" + c.FormatEntityName(e) + ">";
        }
        protected string GetBraceEntityName(ENTITY_T e, ControllerBase c)
        {
            return "(" + c.FormatEntityName(e) + ")";
        }

        /// <summary>
        /// Splits a count of seconds into its largest non-zero unit. For example, 3725 gives 1
        /// hour, 2 minutes, 5 seconds, and 125 gives "2 Min : 5 Sec".
        /// </summary>
        public string GetTimeString(ushort t)
        {
            string ts = "";
            // Calc number of seconds
            int sec = t % 60;
            int tmin = t / 60;

            // Calc number of minutes
            int min = tmin % 60;
            int hour = tmin / 60;

            // Leading units of zero are dropped, so 0 gives "0 Seconds".
            if (hour != 0)
            {
                ts = String.Format("{0} Hr(s) :{1} Min : {2} Sec", hour, min, sec);
            }
            else if (min != 0)
            {
                ts = String.Format("{0} Min : {1} Sec", min, sec);
            }
            else
            {
                ts = String.Format("{0} Seconds", sec);
            }
            return ts;
        }

        /// <summary>
        /// Make the review responsd to a state change
        /// </summary>
        /// <param name="stateGen"></param>
        public virtual void ProcessStateChange(StateGenerator stateGen)
        {
            // Default to not do anything
        }

        #endregion
    }

}
