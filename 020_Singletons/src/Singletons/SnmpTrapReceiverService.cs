/*
 * Runs an SNMP trap receiving service on top of TrapListener. TryStart first calls Reset to
 * dispose any earlier listener, then creates a listener on the configured port, subscribes
 * OnTrapReceived, starts it and raises a Running state change. Each received message is passed
 * through FormatStringConverter with the settings' format string and recorded as a generic Info
 * transition. Reset disposes the listener and raises a final Stopped state, and it does this only
 * when currentState2 is not Off. The listener field is shared by TryStart and Reset, and both
 * touch it under listenerLock.
 */
namespace Singletons
{
    using IXLAVO.Integriti.Common.Communication;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Communication;
    using static IXLAVO.Integriti.DbObjects.ReviewBase;
    using IXLAVO.Logging;
    using IXLAVO.Util.FormatString;
    using System;

    public class SnmpTrapReceiverService : CommunicationServiceBase
    {
        #region Const Fields and Read-only Fields

        /// <summary>
        ///     Only used to start/stop/create a new snmp listener
        /// </summary>
        private TrapListener listener;

        /// <summary>
        /// Makes listener creation in TryStart and disposal in Reset exclusive of each other.
        /// </summary>
        private readonly object listenerLock = new object();
        #endregion

        #region Properties

        /// <summary>
        /// An explicit cast of the base settings field, so a non-null settings object of another
        /// type throws InvalidCastException here.
        /// </summary>
        public SNMPTrapReceiverServiceSettings Settings
        {
            get
            {
                return (SNMPTrapReceiverServiceSettings) this.settings;
            }
        }
        #endregion

        #region Methods

        public override void Reset()
        {
            // A second Reset after the state is already Off does nothing, so Stopped is raised
            // only once per run.
            if (this.currentState2 != Level2.Off)
            {
                // The state is set to Off before disposal, so a Dispose exception is logged below
                // and the service still counts as off.
                this.currentState2 = Level2.Off;

                try
                {
                    lock (this.listenerLock)
                    {
                        if (this.listener != null)
                        {
                            this.listener.Dispose();
                            // Clearing the field makes a later Reset skip disposal instead of
                            // closing the same socket again.
                            this.listener = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(
                        LogLevel.Error,
                        ex,
                        ResourceStrings.FromMilliseconds(155583),
                        new object[1] { this.settings.Name });
                }

                //Trigger the FINAL running state
                this.RaiseStateChanged(new ServiceStateEventArgs(this.settings.ID, RunningStates.Stopped, null), true);
            }
        }

        /// <summary>
        /// Called once per variable binding, so a trap carrying three bindings records three
        /// transitions.
        /// </summary>
        private void OnTrapReceived(object sender, TrapReceivedEventArgs e)
        {
            var converter = new FormatStringConverter(e.Message, this.Settings.FormatString);
            this.RecordTransition(converter.GetValue(), Transitions.Generic, Levels.Info);
        }

        protected override bool TryStart()
        {
            try
            {
                // Closes any previous listener before a new one binds the same port; if the state
                // was not Off, this also raises Stopped before Running.
                this.Reset();
                this.currentState2 = Level2.On;

                lock (this.listenerLock)
                {
                    this.listener = new TrapListener(this.Settings.ListeningPort);
                    this.listener.TrapReceived += this.OnTrapReceived;
                    this.listener.Start();

                    if (this.currentState2 != Level2.On)
                    {
                        this.currentState2 = Level2.On;
                    }

                    // The Running message is formatted with the listening port as its only
                    // argument.
                    this.RaiseStateChanged(new ServiceStateEventArgs(this.settings.ID, RunningStates.Running, string.Format(ResourceStrings.FromMilliseconds(155407), new object[] { this.Settings.ListeningPort })), true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Because Maximum is not Off, a later Reset still runs and disposes any listener
                // that was assigned before the failure.
                this.currentState2 = Level2.Maximum;
                Log.WriteException(
                    LogLevel.Error,
                    ex,
                    ResourceStrings.FromMilliseconds(155480),
                    new object[1] { this.settings.Name });
                // Reports Error with the exception text, and TryStart returns false instead of
                // throwing.
                this.RaiseStateChanged(new ServiceStateEventArgs(this.settings.ID, RunningStates.Error, ex.Message), true);
                return false;
            }
        }
        #endregion
    }
}
