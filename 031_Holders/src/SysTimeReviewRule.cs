/*
 * Handles a system time review record. Execute passes nothing on, and Transitions reports SYSTIME
 * whatever the record holds.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class SysTimeReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.SYSTIME_REV_T review;
        
        public SysTimeReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_systime_rev;
        }
        
        /// <summary>
        /// Execute is overridden with an empty body, so calling it has no effect and no holder
        /// receives a value for this record type.
        /// </summary>
        public override void Execute()
        {
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                return ReviewBase.Transitions.SYSTIME;
            }
        }
    }
}
