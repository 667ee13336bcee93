/*
 * Reads the RF event revision from the review context's record on construction; Execute resolves
 * the module entity and marks the device ID as ignored, labelled with a resource string, while the
 * transition is always RFEvent.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System.Text;

namespace Holders
{
    public sealed class RfEventReview : ReviewProcessor
    {
        private ReviewContext t;
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_EVENT_REV_T revision;
        public RfEventReview(ReviewContext e)
        {
            t = e;
            revision = e.Record.m_rdata.m_rf_event;
        }

        public override void Execute()
        {
            Add(ResolveEntityIdFromEntity(ref revision.m_module, Controller));
            Add(Ignore(ref revision.m_device_ID, ResourceStrings.GetString(6482)));
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return ReviewBase.Transitions.RFEvent;
            }
        }
    }
}
