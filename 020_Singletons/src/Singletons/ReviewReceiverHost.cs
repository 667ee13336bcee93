/*
 * Hosts a review receiver as a communication service: it builds a connection listener from its
 * settings and records review transitions for client connects, disconnects, errors and received
 * messages. Start stores the typed settings that TryStart, Reset and the event handlers read.
 * TryStart resets any earlier listener, validates the settings, creates and wires a new listener
 * and reports Starting, or reports Failed. Each connected ReviewReceiverClient is started with its
 * stream and subscribed for messages. On disconnect its handler is removed again.
 */
#region

using System;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects.Communication;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Logging;
using IXLAVO.Util;

#endregion

namespace Singletons
{
    public class ReviewReceiverHost : CommunicationServiceBase
    {
        private ConnectionListenerBase<ReviewReceiverClient> _reviewReceiver;
        private ReviewReceiverServiceSettings _reviewReceiverSettings;
        public ReviewReceiverHost()
        {

        }

        public override void Start(CommunicationServiceSettings communicationService, DatabaseManager server)
        {
            base.Start(communicationService, server);
            // The cast throws InvalidCastException unless settings is a
            // ReviewReceiverServiceSettings, so TryStart cannot run successfully before this has
            // been set.
            _reviewReceiverSettings = (ReviewReceiverServiceSettings)settings;
        }

        protected override bool TryStart()
        {
            try
            {
                // Stopping and unhooking the old listener first keeps its handlers from staying
                // attached to a listener that this method then drops by replacing the field.
                Reset();
                currentState2 = Level2.On;

                // Checking before CreateConnection means a conflicting configuration reaches the
                // catch block with no listener created or started.
                ValidationServiceCheck();
                _reviewReceiver = CreateConnection<ReviewReceiverClient>(_reviewReceiverSettings.ConnectionSettings);
                _reviewReceiver.Connected += ChannelOnStarted;
                _reviewReceiver.Error += ReviewReceiverOnReceiverError;
                _reviewReceiver.ConnectionChanged += ChannelOnStopped;
                _reviewReceiver.Start();
                // Only Starting is reported here; individual client connections are handled later
                // through the Connected event.
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Starting, _reviewReceiver.ServiceName), true);
                return true;
            }
            catch (Exception e)
            {
                // Any failure, including the validation exception, leaves currentState2 at
                // Level2.Maximum, and the method returns false instead of throwing.
                currentState2 = Level2.Maximum;
                Log.WriteException(LogLevel.Error, e, "Failed to create DynamicReceiverService for receiver '{0}'", settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Failed, e.Message), true);
                return false;
            }
        }

        private void ValidationServiceCheck()
        {
            // Throws only when both Validation and ValidatedBy have values.
            if (Types.HasValue(_reviewReceiverSettings.Validation))
            {
                if (Types.HasValue(_reviewReceiverSettings.ValidatedBy))
                {
                    throw new Exception("Cannot use the validation channel for the validation. Find another channel to use for the validation.");
                }
            }
        }

        public override void Reset()
        {
            // While currentState2 still equals default(Level2), nothing is stopped, unhooked or
            // reported as Stopped.
            if (currentState2 == default(Level2))
            {
                return;
            }
            currentState2 = Level2.Off;
            try
            {
                _reviewReceiver.Stop();
                _reviewReceiver.Connected -= ChannelOnStarted;
                _reviewReceiver.Error -= ReviewReceiverOnReceiverError;
                _reviewReceiver.ConnectionChanged -= ChannelOnStopped;
            }
            catch (Exception e)
            {
                // A failure to stop is only logged, and the Stopped event below is still raised.
                Log.WriteException(LogLevel.Error, e, "Failed to Stop DynamicReceiverService for receiver '{0}'", settings.Name);
            }
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, null), true);
        }


        private void ChannelOnStarted(object __, ConnectionEventArgs args)
        {
            // Handlers of any other type are ignored, so non-review connections get no start,
            // subscription or transition.
            var r = args.ConnectionHandler as ReviewReceiverClient;
            if (r != null)
            {
                try
                {
                    // The client is started before the MessageReceived subscription. If Start
                    // throws, no handler is attached, and the exception is logged and rethrown to
                    // the listener.
                    r.Start(args.Stream, _reviewReceiverSettings);
                    r.MessageReceived += ReceiverOnMessageSent;
                    string name = string.Format(ResourceStrings.FromMilliseconds(132934), r.RemoteEndName);
                    Log.Write(LogLevel.Info, ResourceStrings.FromMilliseconds(151736), r.Settings.Name, name);
                    // When NoReviewForConnectDisconnects is set, the connect is only logged and no
                    // transition is recorded.
                    if (!r.Settings.NoReviewForConnectDisconnects)
                    {
                        RecordTransition(name, Transitions.ConnectionChanged, Levels.Information);
                    }
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Info, e, "Failed to start review receiver.", r.Settings.Name, r.RemoteEndName);
                    throw;
                }
            }
        }

        private void ReceiverOnMessageSent(object __, EventArgs<string> args)
        {
            // Null or empty messages are dropped and no transition is recorded.
            if (!string.IsNullOrEmpty(args.Data))
            {
                RecordTransition(args.Data, Transitions.Allow, Levels.Local);
            }
        }

        private void ReviewReceiverOnReceiverError(object sender, ErrorEventArgs e)
        {
            Log.WriteException(LogLevel.Error, e.Exception, string.Format("Receiver error detected. Partition:{0}", e.Message));
            // Listener errors are recorded as ConnectionChanged transitions, using the error
            // message as the transition text.
            RecordTransition(e.Message, Transitions.ConnectionChanged, Levels.Information);
        }

        private void ChannelOnStopped(object __, EventArgs<ReviewReceiverClient> args)
        {
            var receiver = args.Data;
            if (receiver != null)
            {
                // Removing the handler matches the subscription made in ChannelOnStarted, so the
                // stopped client no longer calls back into this host.
                receiver.MessageReceived -= ReceiverOnMessageSent;
                string endPoint = receiver.RemoteEndName;
                string name = string.Format(ResourceStrings.FromMilliseconds(133034), endPoint);
                Log.Write(LogLevel.Info, ResourceStrings.FromMilliseconds(151736), receiver.Settings.Name, name);
                if (!receiver.Settings.NoReviewForConnectDisconnects)
                {
                    RecordTransition(name, Transitions.ConnectionChanged, Levels.Information);
                }
            }
        }
    }
}
