/*
 * Runs a listener that accepts incoming connections, each handled by a ReviewMonitor, and reports
 * the service's state and connection activity. TryStart first calls Reset to tear down any earlier
 * listener, then builds a listener from the connection settings, attaches its Connected, Error and
 * ConnectionChanged handlers and starts it. Reset stops the listener and detaches those handlers.
 * The currentState2 field drives both the early exit in Reset and the text that StatusText
 * reports. Each new connection's monitor is initialised with its stream, the shared context and
 * these settings, and connection events and errors are recorded as Transmission_Receiver_9
 * transitions.
 */
namespace Singletons
{
    using System;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.Common.Communication;
    using IXLAVO.Integriti.DbObjects.Communication;
    using static IXLAVO.Integriti.DbObjects.ReviewBase;
    using IXLAVO.Logging;
    using IXLAVO.Util;
    using static IXLAVO.Util.Extensions;

    public class PXmitMessagingService : CommunicationServiceBase
    {
        /// <summary>
        /// Replaced on every TryStart; Reset acts on whichever listener is current.
        /// </summary>
        private ConnectionListenerBase<ReviewMonitor> _listener;

        /// <summary>
        /// A direct cast, so settings of another type throw InvalidCastException on first use.
        /// </summary>
        internal IPXmitServiceSettings Settings => (IPXmitServiceSettings)settings;

        public string StatusText
        {
            get
            {
                switch (currentState2)
                {
                    case Level2.Stopped:
                        return Strings.GetString(ResourceStrings.FromMilliseconds(118170));
                    case Level2.Faulted:
                        return Strings.GetString(ResourceStrings.FromMilliseconds(6811));
                    case Level2.Running:
                        return Strings.GetString(ResourceStrings.FromMilliseconds(132730));
                    // Any other state, such as Stopping, returns the resource value without
                    // passing it through Strings.GetString.
                    default:
                        return ResourceStrings.FromMilliseconds(132745);
                }
            }
        }

        public override void Start(CommunicationServiceSettings newSettings, DatabaseManager database)
        {
            base.Start(newSettings, database);
        }

        protected override bool TryStart()
        {
            try
            {
                // Reset runs first so that a restart stops the earlier listener and drops its
                // handlers before a new one is created.
                Reset();
                // The state becomes Running before the listener exists, so if creation or start
                // throws, the catch moves it to Faulted and a later Reset still tries a shutdown.
                currentState2 = Level2.Running;
                _listener = CreateConnection<ReviewMonitor>(Settings.ConnectionSettings);
                // Handlers are attached before Start so that events raised once the listener runs
                // reach them.
                _listener.Connected += _listener_Connected;
                _listener.Error += _listener_Error;
                _listener.ConnectionChanged += _listener_ConnectionChanged;
                _listener.Start();

                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, StatusText), true);
                return true;
            }
            catch (Exception ex)
            {
                currentState2 = Level2.Faulted;
                Log.WriteException(LogLevel.Error, ex, "Unable to Initialise {Settings}", new object[] {settings.Name});
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Faulted, ex.ToDetailedString()), true);

                return false;
            }

        }

        public override void Reset()
        {
            if (currentState2 == Level2.Stopped) return;

            currentState2 = Level2.Stopping;
            // A failure while stopping is only logged, and Stopped is still reported afterwards.
            try
            {
                _listener.Stop();
                _listener.Connected -= _listener_Connected;
                _listener.Error -= _listener_Error;
                _listener.ConnectionChanged -= _listener_ConnectionChanged;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Unable to Shutdown {Settings}", new object[] {settings.Name});
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, null), true);
        }

        private void _listener_Connected(object sender, ConnectionEventArgs e)
        {
            // Handlers of any other type are ignored, so they are neither initialised nor
            // recorded.
            var monitor = e.ConnectionHandler as ReviewMonitor;
            if (monitor != null)
            {
                monitor.Initialize(e.Stream, context, Settings);
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(132934)
                    , new object[] {monitor.ToString()}), Transitions.Transmission_Receiver_9, Levels.Critical);
            }
        }

        private void _listener_Error(object sender, ErrorEventArgs e)
        {
            // The error is written to the log and also recorded as a transition carrying its
            // message.
            Log.WriteException(LogLevel.Error, e.Exception, string.Format(ResourceStrings.FromMilliseconds(132967), e.Message), Array.Empty<object>());

            RecordTransition(e.Message, Transitions.Transmission_Receiver_9, Levels.Critical);
        }

        private void _listener_ConnectionChanged(object sender, EventArgs<ReviewMonitor> e)
        {
            // Only changes that carry a monitor are recorded.
            var monitor = e.Data;
            if (monitor != null)
            {
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(133034)
                    , new object[] {monitor.ToString()}), Transitions.Transmission_Receiver_9, Levels.Critical);
            }
        }
    }
}
