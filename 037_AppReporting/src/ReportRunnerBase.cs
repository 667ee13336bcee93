/*
 * Base for RPC-exposed report runners: RunReport starts a background thread that records the
 * runner's name, calls the subclass's ExecuteReport and logs the outcome. Subclasses report
 * progress through ReportProgressStep and ProcessResultsInBatches, which raise ReportProgress on
 * that worker thread, and finish with ReportCompletion, which sends the collected global
 * parameters. CancelReport interrupts the worker, and the interrupt surfaces at the next progress
 * event. Shared helpers open sessions, map the configured isolation level to a transaction and
 * clamp batch sizes.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace App.Reporting
{
	public abstract class ReportRunnerBase : IXLAVO.Integriti.SharedTypes.RPCInterfaces.IReport, IRPCInterface
	{
		protected ProgressTranslator progressTranslator = new ProgressTranslator();

		/// <summary>
		/// Entries are only ever added here, and the whole list is passed as data with the
		/// completion event.
		/// </summary>
		private List<ReportGlobalParameter> globalParameters = new List<ReportGlobalParameter>();

		private Operator operatorToRunAs = null;

		protected abstract ReportTypes ReportType
		{
			get;
		}

		public event EventHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs> ReportProgress;

		internal void OnReportProgress(IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs e)
		{
			// Thread.Sleep(0) throws ThreadInterruptedException if CancelReport has interrupted
			// this thread, so each progress event is a cancellation point.
			YieldThread();
			// Copying the delegate first means an unsubscribe on another thread between the null
			// check and the call cannot leave a null handler to invoke.
			EventHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs> reportProgress = this.ReportProgress;
			if (reportProgress == null)
			{
				return;
			}
			reportProgress(this, e);
		}

		public Operator OperatorToRunAs
		{
			get
			{
				return operatorToRunAs;
			}
			set
			{
				operatorToRunAs = value;
			}
		}

		internal IXLAVO.ORM.ISession CreateUncachedSession()
		{
			Singletons.ICachedAnswerSession session = 
				ServerApplication.Current.DbManager
					.CurrentProvider.GetReviewSource();
			session.AllowCachedAnswers = false;
			return session;
		}

		internal IXLAVO.ORM.ISession CreateOperatorSession()
		{
			// The session takes whatever OperatorToRunAs holds when it is created, so the property
			// has to be set before RunReport.
			return new Singletons.OperatorSession(ServerApplication.Current.GetDatabaseSession(), OperatorToRunAs);
		}

		public int ClampBatchSize(int batchSize, int resultCount)
		{
			// For example, 100 becomes 500, 80000 becomes 50000, and 2000 is returned unchanged.
			if (batchSize < 500)
			{
				batchSize = 500;
			}
			if (batchSize > 50000)
			{
				batchSize = 50000;
			}
			return batchSize;
		}

		internal IXLAVO.ORM.ITransaction BeginReportTransaction(IXLAVO.ORM.ISession session, ReportConfiguration.DatabaseTransactionLevels transactionLevel)
		{
			switch (transactionLevel)
			{
				case ReportConfiguration.DatabaseTransactionLevels.ReadUncommitted:
					{
						return session.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
					}
				case ReportConfiguration.DatabaseTransactionLevels.ReadCommitted:
					{
						return session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
					}
				case ReportConfiguration.DatabaseTransactionLevels.Snapshot:
					{
						return session.BeginTransaction(System.Data.IsolationLevel.Snapshot);
					}
			}
			// Any other level returns null, so the report runs without an explicit transaction.
			return null;
		}

		internal abstract void ExecuteReport();

		private Thread reportThread;

		public void RunReport()
		{
			reportThread = new Thread(RunReportThread);
			reportThread.IsBackground = true;
			reportThread.Start();
		}

		public void CancelReport()
		{
			if (reportThread != null)
			{
				// The interrupt only takes effect when the worker blocks or sleeps, which
				// YieldThread provides at every progress event.
				reportThread.Interrupt();
				reportThread = null;
			}
		}

		private void YieldThread()
		{
			Thread.Sleep(0);
		}

		private void RunReportThread()
		{
			using (AutoLog autoLog = 
				new AutoLog(LogLevel.Debug, 
				"Report Generation", ReportType, OperatorToRunAs))
			{
				try
				{
					// The runner name falls back from the operator's Name to its UserName and then
					// to the server instance, so an operator with a blank Name is shown by
					// UserName.
					string text = "";
					if (OperatorToRunAs != null)
					{
						text = OperatorToRunAs.Name;
						if (string.IsNullOrWhiteSpace(text))
						{
							text = OperatorToRunAs.UserName;
						}
					}
					if (string.IsNullOrWhiteSpace(text))
					{
						text = (ServerApplication.Current.DbManager.ServerInstance).ToString();
					}
					// This is added before ExecuteReport, so it precedes any parameters the
					// subclass adds, such as the date range.
					AddGlobalParameter(ReportDefinition.rp_ReportRunner, text);
					ExecuteReport();
					autoLog.AppendToMessage("Report Generated");
				}
				catch (ThreadInterruptedException)
				{
					// A cancel only logs; no progress event is raised, so listeners receive
					// neither a completion nor an error.
					autoLog.AppendToMessage("Canceled by User");
				}
				catch (Exception ex)
				{
					autoLog.AppendToMessage("An Error occured");
					Log.WriteException(LogLevel.Error, ex, "Error while generating report");
					Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ReportGenerationError);
					// Listeners get the exception itself in the error event, with zero progress
					// values.
					OnReportProgress(new IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs(ProgressEventArgs.ProgressStatus.Error, 0, 0, TS.Translate("Report Generation Error"), null, ex));
				}
			}
		}

		protected void ReportProgressStep(int current, int total, string message)
		{
			// The translator rewrites message, current and total in place before the event is
			// built.
			progressTranslator.TranslateProgress(ref message, ref current, ref total);
			OnReportProgress(new IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs(ProgressEventArgs.ProgressStatus.InProgress, current, total, message, null, null));
		}

		protected void ReportProgressStepWithData(int current, int total, string message, object data)
		{
			progressTranslator.TranslateProgress(ref message, ref current, ref total);
			OnReportProgress(new IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs(ProgressEventArgs.ProgressStatus.InProgress, current, total, message, data, null));
		}

		protected void ReportCompletion()
		{
			OnReportProgress(new IXLAVO.Integriti.SharedTypes.RPCInterfaces.ReportProgressEventArgs(ProgressEventArgs.ProgressStatus.Completed, 100, 100, TS.Translate("Report Generated"), globalParameters, null));
		}

		protected void AddGlobalParameter(string name, object value)
		{
			globalParameters.Add(new ReportGlobalParameter(name, value, null));
		}

		protected void ProcessResultsInBatches(IList results, int batchSize)
		{
			if (results == null)
			{
				// A null list still raises the completion event, with no progress steps before it.
				ReportCompletion();
				
				return;
			}
			int num = 0;
			// Progress is cumulative: if 1200 rows come back in chunks of 500, 500 and 200, the
			// steps read 500, 1000 and 1200 of 1200, each carrying its chunk as data.
			foreach (List<object> item in IXLAVO.Util.Misc.SplitList(Enumerable.Cast<object>(results), batchSize))
			{
				num += item.Count;
				ReportProgressStepWithData(num, results.Count, TS.TranslateFS("Processed {0} of {1}", num, results.Count), item);
			}
			ReportCompletion();
		}

		protected static IEnumerable<long> GetMatchingIds<TObject>(IXLAVO.ORM.ISession session, FilterExpression filterExpression)
		{
			if (filterExpression == null || !filterExpression.HasValue())
			{
				return new long[0];
			}
			AggregateExpression aggregateExpression = filterExpression as AggregateExpression;
			// A filter that is exactly one Id condition is answered from its own arguments with no
			// query, so arguments 4 and 9 yield 4 and 9. Each argument must be a boxed long for
			// the cast to succeed when enumerated.
			if (aggregateExpression != null && aggregateExpression.SubExpressions.Count == 1 && aggregateExpression.SubExpressions[0] is PropertyExpression && ((PropertyExpression)aggregateExpression.SubExpressions[0]).PropertyName.Equals("Id"))
			{
				return
								Enumerable.Cast<long>(((PropertyExpression)aggregateExpression.SubExpressions[0]).Args);
			}
			// Otherwise the matching rows are queried with only Id projected.
			return Enumerable.Cast<long>(session.CreateQuery<TObject>().Where(filterExpression).Project(new string[] { "Id" }));
		}
	}
}
