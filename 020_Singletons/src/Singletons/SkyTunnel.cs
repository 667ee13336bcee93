/*
 * Sends review state transitions to the database manager's current provider and defines event
 * arguments for SkyTunnel connections. ReviewTransitionSender keeps the database manager and
 * settings from its constructor and combines them per call with a transition, level and instance
 * id. The event-argument classes only hold settable references.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Skytunnel.Client;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Skytunnel.Common.Messages;

namespace Singletons
{
    public class ReviewTransitionSender
    {
        readonly DatabaseManager serverConnection;
        readonly CommunicationServiceSettings settings;
        
        public ReviewTransitionSender(DatabaseManager databaseManager, CommunicationServiceSettings communicationSettings)
        {
            serverConnection = databaseManager;
            settings = communicationSettings;
        }

        public void SendReviewTransition(string instanceId, Transitions transition, Levels eventLevel)
        {
            // The provider is read at call time, so a changed CurrentProvider takes effect on the
            // next send; the message is formatted from a resource string, a name resolved from
            // settings, and instanceId.
            serverConnection.CurrentProvider.TrackReview(InstanceHolder12112.Create(InstanceHolder7.Current2(),
                SingletonHolder1236.Resolve(SingletonHolder1362.Resolve(serverConnection)), transition, eventLevel,
                Sentinel1112.Format(ResourceStrings.FromMilliseconds(127929), NameResolver.Resolve(settings), instanceId), null));
        }
    }

    public class ClientConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Null until set by whoever raises the event.
        /// </summary>
        GeneralSkytunnelClientConnection client;

        /// <summary>
        /// Client is the connection to the SkyTunnel Server
        /// </summary>
        public GeneralSkytunnelClientConnection Client
        {
            get { return client; }
            set { client = value; }
        }
    }

    public class ConnectionWelcomeEventArgs : EventArgs
    {
        GeneralSkytunnelClientConnection client;

        /// <summary>
        /// Client is the connection to the SkyTunnel Server
        /// </summary>
        public GeneralSkytunnelClientConnection Client
        {
            get { return client; }
            set { client = value; }
        }

        /// <summary>
        /// Stays null until set; nothing here checks that a welcome message was supplied before
        /// use.
        /// </summary>
        IConnectionWelcomeMessage welcomeMessage;

        /// <summary>
        /// SkyWelcomeMessage is the welcome message received from the SkyTunnel Server
        /// </summary>
        public IConnectionWelcomeMessage SkyWelcomeMessage
        {
            get { return welcomeMessage; }
            set { welcomeMessage = value; }
        }
    }
}
