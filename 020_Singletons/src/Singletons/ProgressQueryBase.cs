/*
 * Runs an entity query down one of two paths and reports its progress to an optional callback.
 * List calls BeginExecute, which resets the result counter and asks the session wrapper whether
 * the criteria on the primary key property make the query paged. Paged queries go to the review
 * source; all others go to the subclass's ListUncached. Subclasses supply the session wrapper, a
 * start hook and the uncached listing, and ReportProgress counts results as they arrive. A
 * completion status is raised in a finally block, so it goes out whether the listing returns or
 * throws.
 */
using System;
using System.Reflection;

using System.Collections;

using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public abstract class ProgressQueryBase : IXLAVO.ORM.Session.BasicQueryImpl, IQuery
    {
        protected ConnectionManager connectionManager;
        protected ReviewCacheBase reviewCache;
        /// <summary>
        /// Primary key property of the entity type; its name is handed to ValidateCriteria and the
        /// property itself to the paged execution.
        /// </summary>
        protected PropertyInfo idProperty;

        protected bool isPaged;
        private bool _disposedValue;

        /// <summary>
        /// Per-execution count of reported results, set back to zero by each BeginExecute.
        /// </summary>
        private volatile int _resultsSeen;

        protected abstract SessionWrapperBase GetSessionFactory();

        protected abstract void OnQueryStarting();

        protected abstract System.Collections.IList ListUncached(System.Collections.IList results);

        internal ProgressQueryBase(SessionWrapperBase core, System.Type type) : base(type)
        {
            this.m_entityType = type;
            this.idProperty = IXLAVO.ORM.Engine.ORMTypeInfo.Get(this.m_entityType).PrimaryKey.PropertyInfo;
            this.connectionManager = this.connectionManager = core.Settings.ConnectionManager;
            this.reviewCache = core.Factory;
        }


        /// <summary>
        /// The counter is reset and isPaged decided before OnQueryStarting runs, so the hook sees a
        /// fresh count and the branch List will take.
        /// </summary>
        protected void BeginExecute()
        {
            this._resultsSeen = 0;
            _ = this._disposedValue;
            this._disposedValue = true;
            this.isPaged = this.GetSessionFactory().ValidateCriteria(this.QParams, this.idProperty.Name);
            this.OnQueryStarting();
        }

        protected ISession OpenSession(string connection)
        {
            // The driver configuration key is the initial catalog with the connection text
            // appended, for example "Sales" and "Archive" give "SalesArchive".
            var ses = this.connectionManager.GetSession(this.connectionManager.DbDriverConfiguration.GetDriverConfiguration(string.Concat(this.connectionManager.DbDriverConfiguration.GetInitialCatalog(), connection)));
            if (this.GetSessionFactory().Transaction != null)
            {
                ses.BeginTransaction(this.GetSessionFactory().Transaction.IsolationLevel);
            }
            return ses;

        }

        /// <summary>
        /// Cancelled events still raise the count but send no callback; after three calls the
        /// message reads "3 Items".
        /// </summary>
        protected void ReportProgress(IXLAVO.Util.ProgressEventArgs e)
        {
            this._resultsSeen++;
            if (e.Status == IXLAVO.Util.ProgressEventArgs.ProgressStatus.Cancelled)
            {
                return;
            }
            var message = string.Format("{0} Items", this._resultsSeen);

            if (e.Status != IXLAVO.Util.ProgressEventArgs.ProgressStatus.Cancelled)
            {
                this.RaiseProgress(e.Status, this._resultsSeen, message);
            }
        }

        protected void ReportStatus(IXLAVO.Util.ProgressEventArgs.ProgressStatus status, string subMessage = null)
        {

            // On completion the format gets the result count; other statuses get subMessage,
            // passed through FormatHumanR.
            if (status == IXLAVO.Util.ProgressEventArgs.ProgressStatus.CompletedOK)
            {
                // Dont Do a Report 100! becuasue we arent sure we found everything
                this.RaiseProgress(status, this._resultsSeen, string.Format(ResourceStrings.FromMilliseconds(33221), this._resultsSeen));
                return;
            }
            this.RaiseProgress(status, this._resultsSeen, string.Format(ResourceStrings.FromMilliseconds(33221), subMessage).FormatHumanR());
        }

        protected void RaiseProgress(ProgressEventArgs.ProgressStatus status, int resultsSeen, string message)
        {
            // The callback is read from the session wrapper on every call, and a null callback
            // turns reporting off; the total is always sent as 0.
            Action<ProgressEventArgs> callBackMethod = this.GetSessionFactory().ProgressAction;
            if (callBackMethod == null)
            {
                return;
            }
            callBackMethod(new ProgressEventArgs(status, resultsSeen, 0, message));
        }

        #region Implementation of IQuery
        public override object FirstResult()
        {
            var query = this.Top(1);
            var result = this.List();
            this.ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
            // An empty result gives null instead of an exception.
            if (result.Count == 0)
            {
                return null;
            }
            return result[0];
        }

        public System.Collections.IList List()
        {
            return this.List(new System.Collections.ArrayList());
        }

        public override System.Collections.IList List(System.Collections.IList results)
        {
            this.BeginExecute();

            try
            {
                if (this.isPaged)
                {
                    // Paged queries take the session wrapper's criteria and orders and fill the
                    // caller's list through the review source.
                    return this.reviewCache.GetReviewSource().ExecuteQuery(
                        results,
                        this.m_qparams,
                        this.idProperty,
                        this.GetSessionFactory().Criteria,
                        this.GetSessionFactory().Orders);
                }
                return this.ListUncached(results);
            }
            finally
            {
                // Raised in finally, so callers get a completion status even when the query
                // throws.
                this.ReportStatus(IXLAVO.Util.ProgressEventArgs.ProgressStatus.CompletedOK, null);
            }
        }
        #endregion
    }
}
