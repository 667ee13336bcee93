using System;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Holders
{
    internal static class PollingService
    {
        static Thread MessageProcessingThread;
        static object Syncobj;
        static PollingService()
        {
            Syncobj = new object();
            MessageProcessingThread = new Thread(ProcessMessagesThreadWorkerMethod);
            MessageProcessingThread.IsBackground = true;
            MessageProcessingThread.Name = "Message Processing Thread";
        }

        private static void ProcessMessagesThreadWorkerMethod()
        {
            // Used for back-off period
            int noMessageCount = 0;
            while (true)
            {
                // Works on a snapshot, so controllers added or removed during a pass are picked up
                // on the next pass.
                var proccessors = ControllerCoordinator.Instance.GetReviewsSnapshot();
                foreach (var processor in proccessors)
                {
                    var messageCount = 0;
                    try
                    {
                        // A throwing controller leaves messageCount at 0, so it counts as idle for
                        // the back-off.
                        messageCount = processor.GetChannelCount();
                    }
                    catch (Exception ex)
                    {
                        IR.LogicAPI.Log(LogLevel.Error, ex, "Unhandled error attempting to process messages for {0}", processor.Name);
                    }

                    // One counter is shared by all controllers: idle ones push it up and busy ones
                    // pull it down.
                    if (messageCount == 0)
                    {
                        noMessageCount++;
                    }
                    else
                    {
                        if (noMessageCount > 0)
                            noMessageCount--;
                    }
                    // Take a rest when we have nothing to do
                    if (noMessageCount >= proccessors.Count)
                    {
                        noMessageCount = 0;
                        System.Threading.Thread.Sleep(100);
                    }
                }

                // Another back-off method to ease CPU load
                if (proccessors.Count == 0) System.Threading.Thread.Sleep(1000); // Sleep a lot because we have no proccessors so checking often is pointless

            }
        }


        /// <summary>
        /// Starts the processing thread if it has not been started yet.
        /// </summary>
        internal static void EnsureStarted()
        {
            lock (Syncobj)
            {
                // Don't spawn thread if already created and running
                if ((MessageProcessingThread.ThreadState & ThreadState.Unstarted) == ThreadState.Unstarted)
                    MessageProcessingThread.Start();
            }
        }
    }
}
