/*
 * Surface for reaching the host system: sending actions, optionally waiting up to a timeout for an
 * AsyncOperationState; review, log and serialisation helpers; and persistence. Persistence works
 * sessionless, through an opaque object from GetSession that the session overloads take and
 * EndSession closes, or through an IApiSession from CreateSession. Incoming messages arrive
 * through MessageReceived.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace IXLAVO.Integriti.Common
{
    public interface IApi : IDisposable
    {
        /// <summary>
        /// Action here is the DbObjects type from the using alias, since System is imported too and
        /// a bare Action would be ambiguous with System.Action.
        /// </summary>
        void SendAction(Action action, ActionEdgeType edge);

        /// <summary>
        /// Unlike SendAction, this returns an AsyncOperationState, bounded by the given timeout.
        /// </summary>
        AsyncOperationState SendAction_WaitForResponse(Action action, ActionEdgeType edge,TimeSpan timeout);

        void InvokeNonProgrammableAction(InvokeNonProgrammableActionMessage msg);

        AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(InvokeNonProgrammableActionMessage msg,TimeSpan timeout);

        void WriteReview(string sMessage, ReviewBase.Levels level);
        T DeSerialize<T>(string src) where T : class;
        string Serialize<T>(T item) where T : class;
        void LogError(string sMessage);
        void LogWarning(string sMessage);
        void LogTrace(string sMessage);
        SiteProperties GetEffectiveSiteProperties(int siteId);

        void Save(object obj);
        void Remove(object obj);
        T GetObject<T>(object id);

        object GetSession();

        void EndSession(object session);

        void Save(object obj, object session);
        void Remove(object obj, object session);
        T GetObject<T>(object id, object session);
        IOrderedQueryable<T> Query<T>(object session);
        IApiSession CreateSession();

        IOrderedQueryable<T> Query<T>();



        event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
