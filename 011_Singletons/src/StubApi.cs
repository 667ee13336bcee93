/*
 * Provides an IApi implementation that serves only the calls without a session argument. Object
 * reads, queries, saves and deletes are routed to ClientSession.Current's data services at the
 * moment of each call, so a client session must already be current. Logging goes to
 * IXLAVO.Logging.Log under one fixed source string for all three levels, and serialization passes
 * straight to SerializeHelper. The instance holds no data of its own beyond the MessageReceived
 * subscribers and a disposed flag.
 */
using System;
using System.ServiceProcess;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Messages;
using System.Linq;
using System.Collections.Generic;
using IXLAVO.Integriti.Client;
using IXLAVO.UI;
using IXLAVO.ORM;
using IXLAVO.Logging;

namespace Singletons
{
    public class StubApi : IXLAVO.Integriti.Common.IApi, IDisposable {
        public StubApi() {

        }
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        private void OnMessageReceived() {
            // Copying the delegate first means a subscriber that removes itself on another thread
            // between the check and the call cannot turn the invocation into a null call. Handlers
            // receive null as their event args.
            var handler = MessageReceived;

            if (handler == null) {
                return;
            }
            handler(this, null);
        }

        public IApiSession CreateSession() {
            throw new NotImplementedException();
        }

        public void EndSession(object session) {
            throw new NotImplementedException();
        }

        public SiteProperties GetEffectiveSiteProperties(int siteId) {
            throw new NotImplementedException();
        }

        public T GetObject<T>(object id) {
            // The untyped result is cast to T, so a mismatched type throws InvalidCastException,
            // and a null result for a value-type T throws on unboxing.
            return (T)ClientSession.Current.DataServices.GetObject(typeof(T), id);
        }

        public T GetObject<T>(object id, object session) {
            throw new NotImplementedException();
        }

        public object GetSession() {
            throw new NotImplementedException();
        }

        public void InvokeNonProgrammableAction(IXLAVO.Integriti.DbObjects.Messages.InvokeNonProgrammableActionMessage msg) {
            throw new NotImplementedException();
        }

        public AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Messages.InvokeNonProgrammableActionMessage msg, TimeSpan timeout) {
            throw new NotImplementedException();
        }

        public void LogError(string sMessage) {
            // All three log methods share the same source string and differ only in LogLevel.
            IXLAVO.Logging.Log.Write(LogLevel.Error, ResourceStrings.ReadString(6598), sMessage);
        }

        public void LogWarning(string sMessage) {
            IXLAVO.Logging.Log.Write(LogLevel.Warning, ResourceStrings.ReadString(6598), sMessage);
        }

        public void LogTrace(string sMessage) {
            IXLAVO.Logging.Log.Write(LogLevel.Trace, ResourceStrings.ReadString(6598), sMessage);
        }

        public IOrderedQueryable<T> Query<T>(object session) {
            throw new NotImplementedException();
        }

        public IOrderedQueryable<T> Query<T>() {
            // Returns the current session's queryable as it is, with no filtering or ordering
            // added here.
            return ClientSession.Current.DataServices.Query<T>();
        }

        public void Remove(object obj) {
            // Deletion is by type and identity rather than by instance: the runtime type of obj
            // and the key from ORMUtilities.GetEntityIdentity choose what is deleted, so a null
            // obj throws before any call. This path goes through Services.DataServices, not the
            // DataServices used by the other methods.
            ClientSession.Current.Services.DataServices.Delete(obj.GetType(), ORMUtilities.GetEntityIdentity(obj));
        }

        public void Remove(object obj, object session) {
            throw new NotImplementedException();
        }

        public void Save(object obj) {
            ClientSession.Current.DataServices.SaveEntity(obj);
        }

        public void Save(object obj, object session) {
            throw new NotImplementedException();
        }

        public void SendAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge) {
            throw new NotImplementedException();
        }

        public AsyncOperationState SendAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge, TimeSpan timeout) {
            throw new NotImplementedException();
        }

        public T DeSerialize<T>(string src) where T : class {
            // Reading and writing use different helper calls, DeserializeItem and
            // SerializeItemForHumans, and both restrict T to reference types.
            return IXLAVO.Util.SerializeHelper.DeserializeItem<T>(src);
        }

        public string Serialize<T>(T item) where T : class {
            return IXLAVO.Util.SerializeHelper.SerializeItemForHumans<T>(item);
        }

        public void WriteReview(string sMessage, ReviewBase.Levels level) {
            throw new NotImplementedException();
        }
        #region IDisposable Support
        /// <summary>
        /// ReleaseResources sets this once and never clears it, so repeated Dispose calls leave it
        /// true and do nothing else.
        /// </summary>
        private bool disposedValue = false;

        protected virtual void ReleaseResources(bool disposing) {
            if (!disposedValue) {
                disposedValue = true;
            }
        }

        public void Dispose() {
            ReleaseResources(true);
        }
        #endregion
    }
}
