/*
 * Provides ReviewProcessor variants whose Execute bodies are all empty, so they differ only in the
 * transitions they report to the translator. VerifiedReviewProcessor always reports OnVerified.
 * DefaultReviewProcessor reports None and ignores its context. TypeBasedReviewProcessor derives
 * its value from the record's review type.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Holders
{
    public sealed class VerifiedReviewProcessor : ReviewProcessor
    {
        public VerifiedReviewProcessor()
        {
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return ReviewBase.Transitions.OnVerified;
            }
        }

        public override void Execute()
        {
        }
    }

    public sealed class DefaultReviewProcessor : ReviewProcessor
    {
        public DefaultReviewProcessor(ReviewContext context)
        {
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return ReviewBase.Transitions.None;
            }
        }

        public override void Execute()
        {
        }
    }

    public sealed class TypeBasedReviewProcessor : ReviewProcessor
    {
        /// <summary>
        /// Kept so Transitions can read the record's type each time it is asked.
        /// </summary>
        private ReviewContext reviewContext;

        public TypeBasedReviewProcessor(ReviewContext context)
        {
            reviewContext = context;
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                ReviewBase.ReviewTypes reviewTypes;
                // An unmapped type skips the lookup and falls through to OnVerified.
                if (EnumMapper.TryConvertEnum(reviewContext.Record.m_rtype, out reviewTypes))
                {
                    List<ReviewBase.Transitions> list = SingletonHolder78.Call(reviewTypes);
                    // The result is taken from the list only when InstanceHolder027 gives exactly
                    // 1; any other count also yields OnVerified.
                    if (InstanceHolder027.Invoke(list) == 1)
                    {
                        return list.First<ReviewBase.Transitions>();
                    }
                }
                return ReviewBase.Transitions.OnVerified;
            }
        }

        public override void Execute()
        {
        }
    }
}
