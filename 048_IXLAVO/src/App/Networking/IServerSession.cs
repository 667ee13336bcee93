/*
 * Declares the contract for a network session: identity, connection state, remote endpoint, text
 * sending, keep-alive, statistics and a Disconnected event. It also declares an internal factory
 * interface and two delegate shapes, one for named event callbacks and one for creating objects
 * tied to a host session.
 */
using System;

namespace App.Networking {
    public interface ISession {
        #region Properties

        System.Guid Id { get; }
        Boolean IsConnected { get; }
        System.Net.EndPoint RemoteEndpoint { get; }

        #endregion

        #region Methods

        void Disconnect();

        #endregion

        #region Events

        event EventHandler Disconnected;

        #endregion

        /// <summary>
        /// An untyped slot that callers can read and replace.
        /// </summary>
        object UserSession { get; set; }
        void Open();

        IConnectionStatistics Statistics { get; }

        void SendText(string text);

        void SetKeepAlive(bool enabled);
    }

    internal interface IObjectFactory {
        object Create(ISession session, Type type, object[] args);
    }

    public delegate void ServerEventHandler(object oSender, string strEventName, object[] args);

    public delegate object ObjectCreator(ISession hostSession, object[] oCreateParams);
}
