using System;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Skytunnel.Client;

namespace Singletons
{
#pragma warning disable 169
public class SkytunnelWebForwarder : IStatusProvider, IDisposable
{
   /// <summary> Sends review transitions. </summary>
   private ReviewTransitionSender _reviewSender;

   /// <summary> The active web forwarder. </summary>
   private SkytunnelWebForwarder2 _forwarder;

   /// <summary> The skytunnel session. </summary>
   private ISkytunnelSession _session;

   /// <summary> The identifier. </summary>
   private readonly System.Guid _id;

   /// <summary> Gets the settings. </summary>
   public SkytunnelWebRequestForwarderSettings Settings;

   /// <summary> The status. </summary>
   private Level _status;

   /// <summary> The status text. </summary>
   private string _statusText;

   /// <summary> The retry failure count. </summary>
   private int _retryFailureCount;

   /// <summary> Initializes a new instance of the SkytunnelWebForwarder class. </summary>
   /// <param name="databaseManager">                  The database manager. </param>
   /// <param name="settings"> The forwarder settings. </param>
   public SkytunnelWebForwarder(DatabaseManager databaseManager, SkytunnelWebRequestForwarderSettings settings)
   {
      // The ID is fixed here from the settings. Replacing Settings later does not change it.
      _id = settings.ID;
      Settings = settings;
      _reviewSender = new ReviewTransitionSender(databaseManager, settings);
   }

   /// <summary> Gets the identifier. </summary>
   public System.Guid ID
   { get { return _id; } }

   /// <summary> Gets the status. </summary>
   public Level Status
   {
      get { return _status; }
      private set { _status = value; }
   }

   /// <summary> Gets the status text. </summary>
   public string StatusText
   {
      get { return _statusText; }
      private set { _statusText = value; }
   }

   /// <summary>   Gets or sets the number of retry failures. </summary>
   public int RetryFailureCount
   {
      get { return _retryFailureCount; }
      set { _retryFailureCount = value; }
   }

   /// <summary> Event queue for all listeners interested in StatusChanged events. </summary>
   public event EventHandler StatusChanged;

   /// <summary> Raises the status changed event. </summary>
   private void OnStatusChanged()
   {
      var handler = StatusChanged;
      if (handler != null)
         handler(this, EventArgs.Empty);
   }

   /// <summary> Change status. </summary>
   /// <param name="status">   New status. </param>
   /// <param name="statusText"> The status text. </param>
   private void SetStatus(Level status, string statusText = "")
   {
      // Setting the same level again is ignored, and its text is discarded, so StatusChanged fires
      // only on a real change of level.
      if (Status == status)
         return;
      Status = status;
      StatusText = statusText;
      OnStatusChanged();
   }

   /// <summary> Sets the skytunnel session. </summary>
   /// <param name="session"> The skytunnel session. </param>
   public void SetClientProvider(ISkytunnelSession session)
   {
      _session = session;
   }

   /// <summary>   Starts a forwarding session on the given connection. </summary>
   /// <param name="connection"> The destination connection. </param>
   /// <param name="token"> The session token. </param>
   /// <param name="endpoint"> The session endpoint. </param>
   public void StartSession(GeneralSkytunnelClientConnection connection, string token, string endpoint)
   {
      if (connection == null)
         return;
      // Any previous session is stopped first, so only one SkytunnelWebForwarder2 is ever held.
      // The stopped one is not disposed here.
      StopSession();
      _forwarder = new SkytunnelWebForwarder2(connection, Settings, endpoint, token, InstanceHolder10911.Instance);
      _reviewSender.SendReviewTransition(string.Format("Sc2", _forwarder.ToString()), IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.LogBasic, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Debug);
   }

   /// <summary>   Stops the current forwarding session. </summary>
   public void StopSession()
   {
      // The field is copied into a local so the null check and the Stop call act on the same
      // instance.
      var forwarder = _forwarder;
      if (forwarder == null)
         return;
      _reviewSender.SendReviewTransition(string.Format("Sc1", _forwarder.ToString()), IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.LogVerbose, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Debug);
      forwarder.Dispose();
   }

   /// <summary> Starts this object. </summary>
   public void Refresh()
   {
      // Level.One means the handlers are already attached; returning here keeps them from being
      // attached twice. The session must have been set through SetClientProvider before this runs.
      if (Status == Level.One)
         return;
      _session.DataReceived += OnDataReceived;
      _session.Disconnected += OnDisconnected;
      var connection = _session.Client;
      // If the session is already connected, the forwarding session is started now instead of
      // waiting for a connection response.
      if (connection != null && connection.IsConnected)
      {
         StartSession(_session.Client, _session.SecurityToken, _session.SkytunnelPath);
      }
      SetStatus(Level.One, "");
   }

   /// <summary>
   ///    Handles disconnection of the session.
   /// </summary>
   /// <param name="sender"> Source of the event. </param>
   /// <param name="e"> Event information. </param>
   private void OnDisconnected(object sender, ClientConnectedEventArgs e)
   {
      SetStatus(Level.Three, "");
   }

   /// <summary>   Handles the connection response of the session. </summary>
   /// <param name="sender"> Source of the event. </param>
   /// <param name="e"> Connection status response. </param>
   private void OnDataReceived(object sender, ConnectionWelcomeEventArgs e)
   {
      // Any other message, or a response without Success, stops the session and sets Level.Two.
      // Level.Two is not treated as faulted, so the manager does not retry it.
      var response = e.SkyWelcomeMessage as IXLAVO.Skytunnel.Common.Messages.SkyWebForwardingServiceConnectionResponse;
      if (response != null)
      {
         if (response.Success)
         {
            // The connection from the event is used, not _session.Client, so the session is
            // bound to the connection that accepted it.
            StartSession(e.Client, response.SecurityToken, response.RegisteredUrlPath);
            SetStatus(Level.One, "");
            return;
         }
      }
      StopSession();
      SetStatus(Level.Two, "");
   }

   /// <summary> Stops this object. </summary>
   public void Reset()
   {
      // Level.Zero means the handlers are already detached, so an early return avoids detaching
      // twice.
      if (Status == Level.Zero)
         return;
      _session.DataReceived -= OnDataReceived;
      _session.Disconnected -= OnDisconnected;
      SetStatus(Level.Zero, "");
   }

   /// <summary>   Releases resources being used by this object. </summary>
   public void Dispose()
   {
      var forwarder = _forwarder;
      if (forwarder == null)
         return;
      // Only the current forwarding session is released. The session handlers stay attached unless
      // Reset has run.
      forwarder.Dispose();
   }
}
#pragma warning restore 169
}
