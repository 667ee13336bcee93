using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using IXLAVO.Logging;

namespace App.Networking;

public class SessionListener
{
    private LogDumpTimer connectionLogTimer;

    private readonly List<ConnectionListener> listeners = new List<ConnectionListener>();

    private readonly List<RemoteSession> sessions = new List<RemoteSession>();

    private IObjectFactory objectFactory = new ServiceRegistry();

    public event EventHandler<SessionAcceptedEventArgs> SessionAccepted;

    public TimeSpan ConnectionLogDumpFrequency { get; set; }

    #region Incoming Socket event handling
    public event EventHandler<ConnectionReceivingEventArgs> ConnectionReceiving;
    #endregion

    public void Start(EndPoint endpoint)
    {
        Start(new EndPoint[] { endpoint });
    }

    public void Start(IEnumerable<EndPoint> endpoints)
    {
        Stop();
        foreach (EndPoint endpoint in endpoints)
        {
            ConnectionListener listener = new ConnectionListener((IPEndPoint)endpoint, 25);
            listener.Accepted += OnListenerAccepted;
            listeners.Add(listener);
        }
        foreach (ConnectionListener listener in this.listeners)
        {
            listener.Start();
        }
        if (ConnectionLogDumpFrequency.TotalSeconds > 1.0)
        {
            this.connectionLogTimer = new LogDumpTimer(new TimerCallback(WriteConnectionLog), StringTable.GetString(684), (object)null, -1);
            this.connectionLogTimer.cb8ea665a518ec031006417dad227167d((int)ConnectionLogDumpFrequency.TotalMilliseconds);
        }
    }

    public void Stop()
    {
        LogDumpTimer timer = this.connectionLogTimer;
        if (timer != null)
        {
            timer.Dispose();
        }
        foreach (ConnectionListener listener in this.listeners)
        {
            listener.Stop();
            listener.Accepted -= OnListenerAccepted;
        }
        this.listeners.Clear();
        foreach (RemoteSession session in new List<RemoteSession>(this.sessions))
        {
            session.Disconnect();
        }
    }

    public bool CanHandle<TService>(object instance)
    {
        return false;
    }

    public bool Create<TService>(ObjectCreator creator)
    {
        ServiceRegistry registry = (object)this.objectFactory as ServiceRegistry;
        if (registry == null)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString(729), typeof(ServiceRegistry).Name));
        }
        return registry.Register<TService>(creator);
    }

    public bool Resolve<TService>()
    {
        ServiceRegistry registry = (object)this.objectFactory as ServiceRegistry;
        if (registry == null)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString(959), typeof(ServiceRegistry).Name));
        }
        return registry.Unregister<TService>();
    }

    /// <summary>
    /// Handles the Accepted event of a listener and creates a session for the accepted socket.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="AcceptedSocketEventArgs"/> instance containing the event data.</param>
    private void OnListenerAccepted(object sender, AcceptedSocketEventArgs e)
    {
        EventHandler<ConnectionReceivingEventArgs> handler = this.ConnectionReceiving;
        if (handler != null)
        {
            ConnectionReceivingEventArgs args = new ConnectionReceivingEventArgs(e.Socket);
            handler(sender, args);
            if (args.Handled)
            {
                return;
            }
        }
        RemoteSession session = new RemoteSession(e.Socket, e.RemoteEndpoint, this.objectFactory);
        session.Closed += OnSessionClosed;
        lock (sessions)
        {
            this.sessions.Add(session);
        }
        this.SessionAccepted?.Invoke(this, new SessionAcceptedEventArgs(session.Session, e.LocalEndpoint, e.RemoteEndpoint));
        session.Terminate();
    }

    /// <summary>
    /// Handles the Closed event of a session and removes it from the active sessions.
    /// </summary>
    /// <param name="sender">The closed session.</param>
    /// <param name="e">The event data.</param>
    private void OnSessionClosed(object sender, EventArgs e)
    {
        RemoteSession session = (RemoteSession)sender;
        session.Closed -= OnSessionClosed;
        List<RemoteSession> list = this.sessions;
        lock (list)
        {
            this.sessions.Remove(session);
        }
    }

    /// <summary>
    /// Writes the connection log; failures are logged as warnings.
    /// </summary>
    private void WriteConnectionLog(object state)
    {
        try
        {
            DoWriteConnectionLog();
        }
        catch (Exception ex)
        {
            Log.WriteException(LogLevel.Warning, ex, StringTable.GetString(1195));
        }
    }

    private void DoWriteConnectionLog()
    {
        List<string> list = new List<string>();
        lock (this.sessions)
        {
            list.Add(string.Format(StringTable.GetString(1262), this.sessions.Count, RemoteSession.SessionCounter));
            foreach (RemoteSession item in from item in this.sessions
                orderby item.SessionId
                select item)
            {
                list.Add(StringTable.GetString(1353) + item.GetDescription());
            }
        }
        string text = string.Join(Environment.NewLine, list);
        Log.Write(LogLevel.Debug, text);
    }
}
