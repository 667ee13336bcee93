/*
 * Saves system warnings and clears existing ones on a single background thread, so callers only
 * queue work and never wait on the database. AddWarning and the ClearWarnings overloads put items
 * on a shared queue. Start must be called before anything is processed. The thread waits for the
 * queue's event and then empties the queue in arrival order, using one API session for the whole
 * batch. If a batch fails, the error is logged and the thread pauses for a second; the item that
 * failed has already been dequeued and is not retried.
 */
using System;
using System.Threading;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;

namespace IXLAVO.Integration.Util
{
    [Obsolete("Obsolete as of v23, should not be used for new Integrations. Generating System Warnings for Entity Sync should be performed by throwing DTOConversionExceptions in CovertToDTO or setting the WarningDetails property in the EntitySyncResults returned by SyncEntityChanges.")]
    public class IntegrationWarningSaver
    {
        LoggingOracle loggingOracle;
        IXLAVO.Integriti.Common.IApi api;
        Thread processingThread;
        WaitableQueue<Object> processingQueue;

        public IntegrationWarningSaver(IApi api, LoggingOracle loggingOracle)
        {
            this.loggingOracle = loggingOracle;
            this.api = api;
            this.processingQueue = new WaitableQueue<Object>();
            // The thread is a background thread, so it does not keep the process running at exit.
            processingThread = new Thread(ProcessWarnings);
            processingThread.IsBackground = true;
            processingThread.Name = "IntegrationWarningSaver";
        }

        public void Start()
        {
            this.processingThread.Start();
        }

        public void Stop()
        {
            this.processingThread.Abort();
        }

        private void ProcessWarnings()
        {
            // One signal opens one session. The inner loop checks the count again after each item,
            // so items queued while the batch runs are handled in the same session.
            while (processingQueue.EnqueuedEvent.WaitOne())
            {
                try
                {
                    using (var session = api.CreateSession())
                    {
                        while (processingQueue.Count() > 0)
                        {
                            var item = processingQueue.Dequeue();
                            // Items of any other type are dequeued and dropped without effect.
                            if (item is SystemWarning)
                                ProcessAddItem((SystemWarning)item, session);
                            if (item is ClearRequest)
                                ProcessClearItem((ClearRequest)item, session);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.loggingOracle.WriteExceptionToLog(IXLAVO.Logging.LogLevel.Debug, "Unable to process message", ex);
                    Thread.Sleep(1000);
                }
            }
        }

        private void ProcessClearItem(ClearRequest item, IXLAVO.Integriti.Common.IApiSession session)
        {
            // ToList reads every matching warning before the loop starts, so the deletes below
            // never run while the query is still being read.
            using (var query = session.Query<SystemWarning>()
                .Where(dbObj => dbObj.AffectedEntity.ID == item.EntityID)
                .ToList()
                .GetEnumerator())
            {
                while (query.MoveNext())
                {
                    var warning = query.Current;
                    // The error type and context are read through property descriptors looked up
                    // by name, not through direct properties.
                    var dataType = IXLAVO.Integriti.DbObjects.DBObjectTypeInfo.GetPropertyDescriptorsFor(typeof(IXLAVO.Integriti.DbObjects.SystemWarning));
                    var contextType = (IXLAVO.Integriti.DbObjects.ErrorType)dataType["ControllerErrorType"].GetValue(warning);
                    var context = (IXLAVO.Integriti.DbObjects.ErrorContext)dataType["ErrorContext"].GetValue(warning);

                    // A warning is skipped when its chosen field differs from the request. For
                    // example, with useErrorType true and ErrorType X, only this entity's warnings
                    // whose ControllerErrorType is X are deleted.
                    if ((item.useErrorType && contextType != item.ErrorType)
                        || (!item.useErrorType && context != item.Context))
                    {
                        continue;
                    }

                    session.Delete(warning);
                }
            }
        }

        private void ProcessAddItem(SystemWarning warning, IXLAVO.Integriti.Common.IApiSession session)
        {
            if (warning.AffectedEntity != null)
            {
                // Before saving, the affected entity becomes an unresolved reference built from
                // its database type ID, and the entity's own resolver references are cleared.
                warning.SetUnresolvedReference(Types.GetDBObjectTypeID(warning.AffectedEntity.GetType()));
                warning.AffectedEntity.ClearResolverReferences();
            }

            session.Save(warning);
        }

        public void AddWarning(SystemWarning warning)
        {
            processingQueue.Enqueue(warning);
        }

        public void ClearWarnings(long entityID, int controllerID, ErrorContext context)
        {
            processingQueue.Enqueue(new ClearRequest { EntityID = entityID, ControllerID = controllerID, Context = context });
        }

        public void ClearWarnings(Int64 entityID, int controllerID, IXLAVO.Integriti.DbObjects.ErrorType errorType)
        {
            processingQueue.Enqueue(new ClearRequest { EntityID = entityID, ControllerID = controllerID, ErrorType = errorType, useErrorType = true });
        }

        /// <summary>
        /// No controller ID is given here, so ControllerID stays 0.
        /// </summary>
        public void ClearWarnings(Int64 entityID, IXLAVO.Integriti.DbObjects.ErrorType type)
        {
            processingQueue.Enqueue(new ClearRequest { EntityID = entityID, ErrorType = type, useErrorType = true });
        }

        private class ClearRequest
        {
            public Int64 EntityID { get; set; }
            public int ControllerID { get; set; }
            public ErrorContext Context { get; set; }
            public ErrorType ErrorType { get; set; }
            /// <summary>
            /// Selects the filter field: true compares ErrorType, false compares Context. The
            /// context overload leaves it false.
            /// </summary>
            public bool useErrorType;
        }
    }
}
