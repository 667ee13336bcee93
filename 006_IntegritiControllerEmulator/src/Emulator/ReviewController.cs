/*
 * Drives a controller's review output through one review generator and one state generator. Both
 * are built lazily on first use, and the state generator is always created from the host before
 * any review generator. QueueActionReview and BeginReview set them up, SendReviewPackets runs the
 * generator's door and input loops, and StopReview or StopStateProcessing drop them so the next
 * call builds fresh ones. A send asked for with donotsync while no review generator exists is
 * remembered and replayed by the next BeginReview.
 */
using IntegritiControllerEmulator;
using IXLAVO.Logging;
using IXLAVO.Integriti.WELLEVIO;
using System;

namespace Emulator
{
    public sealed class ReviewController
    {
        #region Fields
        private ControllerBase host;
        private ReviewGenerator reviewGenerator;
        private StateGenerator stateGenerator;
        /// <summary>
        /// Set when SendReviewPackets is called with donotsync but no review generator exists;
        /// BeginReview clears it and repeats that send with donotsync true.
        /// </summary>
        private bool sendreviewafterupdate;
        public ReviewController(ControllerBase host)
        {

            Host = host;
        }
        #endregion

        #region Properties
        public ReviewGenerator Reviewer { get => reviewGenerator; private set => reviewGenerator = value; }
        public StateGenerator StateWorker { get => stateGenerator; private set => stateGenerator = value; }
        public ControllerBase Host { get => host; set => host = value; }

        #endregion
        #region Generation Methods
        public void QueueActionReview(PacketProcessor pktProcessor, ActionCommand actionCommand)
        {
            if (Reviewer == null)
            {
                if (StateWorker == null) StateWorker = Host.CreateStateGenerator();
                // Action reviews always build the generator with startimmediately true, while
                // BeginReview passes the caller's choice.
                Reviewer = new ReviewGenerator(this, true);
            }
            Reviewer.CreateActionReview(pktProcessor, actionCommand);
        }
        public void BeginReview(PacketProcessor pktProcessor, bool startimmediately = false)
        {
            if (Reviewer == null)
            {
                if (StateWorker == null) StateWorker = Host.CreateStateGenerator();
                Reviewer = new ReviewGenerator(this, startimmediately);
            }
            if (sendreviewafterupdate)
            {
                sendreviewafterupdate = false;
                SendReviewPackets(pktProcessor, true);
            }
        }
        public void StopReview()
        {
            Reviewer?.StopGenerating();
            // Waits 1 ms after asking the generator to stop, then drops it so a later call creates
            // a new one.
            System.Threading.Thread.Sleep(1);
            Reviewer = null;
        }
        public void ProcessState(PacketProcessor pktProcessor)
        {
            if (StateWorker == null) StateWorker = Host.CreateStateGenerator();
            StateWorker.BeginStateProcessing(pktProcessor);
        }
        public void StopStateProcessing()
        {
            StateWorker?.Stop();
            StateWorker = null;
        }

        internal void SendReviewPackets(PacketProcessor pktProcessor, bool donotsync)
        {
            try
            {
                if (Reviewer != null)
                {
                    Reviewer?.StartGenerating(pktProcessor, donotsync);
                    // Each loop re-checks Reviewer for null on every pass, so it ends once the
                    // generator is cleared; all door access is simulated before any input events.
                    while (Reviewer != null && Reviewer.CreateMoreDoorAccess())
                    {
                        Reviewer?.StartDoorSimulating();
                    }
                    while (Reviewer != null && Reviewer.CreateMoreInputEvents())
                    {
                        Reviewer?.StartInputSimulating();
                    }
                }
                else
                {
                    if (donotsync) sendreviewafterupdate = true;
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.ERROR, e, "Send Review failure");
            }
        }
        #endregion
    }
}
