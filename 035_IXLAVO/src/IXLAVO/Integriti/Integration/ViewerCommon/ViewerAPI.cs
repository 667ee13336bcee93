/*
 * Gives a plugin editor a minimal IApi. Logging and serialisation work, while the session, query,
 * persistence, action and review members throw NotImplementedException. MessageReceived is raised
 * only through a private helper that passes null event arguments.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Linq;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    public class ViewerAPI : IApi
    {
        public ViewerAPI()
        {
        }

        /// <summary>
        /// The null-conditional invoke does nothing when no handler is attached; handlers get this
        /// object as sender and null as arguments.
        /// </summary>
        private void RaiseMessageReceived()
        {
            this.MessageReceived?.Invoke(this, null);
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Each member from here on that throws gives an editor that calls it a
        /// NotImplementedException, so only the logging and serialisation members can be relied on.
        /// </summary>
        public IApiSession CreateSession()
        {
            throw new NotImplementedException();
        }

        public void EndSession(object session)
        {
            throw new NotImplementedException();
        }

        public SiteProperties GetEffectiveSiteProperties(int siteId)
        {
            throw new NotImplementedException();
        }

        public T GetObject<T>(object id)
        {
            throw new NotImplementedException();
        }

        public T GetObject<T>(object id, object session)
        {
            throw new NotImplementedException();
        }

        public object GetSession()
        {
            throw new NotImplementedException();
        }

        public void InvokeNonProgrammableAction(InvokeNonProgrammableActionMessage msg)
        {
            throw new NotImplementedException();
        }

        public AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(
            InvokeNonProgrammableActionMessage msg, TimeSpan timeout)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The message is passed as an argument to a "{0}" format, not used as the format itself,
        /// so braces in the text are not read as placeholders.
        /// </summary>
        public void LogError(string sMessage)
        {
            Log.Write(LogLevel.ERROR, "{0}", sMessage);
        }

        public void LogWarning(string sMessage)
        {
            Log.Write(LogLevel.WARNING, "{0}", sMessage);
        }

        public void LogTrace(string sMessage)
        {
            // Trace messages are written at DEBUG level.
            Log.Write(LogLevel.DEBUG, "{0}", sMessage);
        }

        public IOrderedQueryable<T> Query<T>(object session)
        {
            throw new NotImplementedException();
        }

        public IOrderedQueryable<T> Query<T>()
        {
            throw new NotImplementedException();
        }

        public void Remove(object obj)
        {
            throw new NotImplementedException();
        }

        public void Remove(object obj, object session)
        {
            throw new NotImplementedException();
        }

        public void Save(object obj)
        {
            throw new NotImplementedException();
        }

        public void Save(object obj, object session)
        {
            throw new NotImplementedException();
        }

        public void SendAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge)
        {
            throw new NotImplementedException();
        }

        public AsyncOperationState SendAction_WaitForResponse(
            IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge, TimeSpan timeout)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// DeSerialize and Serialize call different SerializeHelper methods: DeserializeItem here
        /// and SerializeItemForHumans below.
        /// </summary>
        public T DeSerialize<T>(string src) where T : class
        {
            return SerializeHelper.DeserializeItem<T>(src);
        }

        public string Serialize<T>(T item)  where T: class
        {
            return SerializeHelper.SerializeItemForHumans<T>(item);
        }

        public void WriteReview(string sMessage, ReviewBase.Levels level)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The API holds no resources, so disposing it does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
