/*
 * Builds the card assignment history report inside one operator session and transaction. It loads
 * the cards matching the report's card filter, then the history rows for those card IDs, then the
 * users and audit entries those rows reference, each keyed by ID. Each history row is joined with
 * its card, user and audit entry into one result. The results are then processed in batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Reporting
{
	/// <summary>
	/// Card history report, shows the assignment history of a set of cards.
	/// </summary>
	internal sealed class CardHistoryReportGenerator : ReportRunnerBase
	{
		private readonly CardHistoryReport _report;

		public CardHistoryReportGenerator(CardHistoryReport report)
		{
			this._report = report;
		}

		/// <summary>
		/// The report type 
		/// </summary>
		protected override ReportTypes ReportType
		{
			get { return ReportTypes.CardHistory; }
		}

		/// <summary>
		/// Generate the report
		/// </summary>
		internal override void ExecuteReport()
		{
			using (var session = CreateOperatorSession())
			{
				using (var transaction = BeginReportTransaction(session, _report.DatabaseTransactionLevel))
				{
					ReportProgressStep(1, 5, TS.Translate("Building Card Filter"));
					var cards = session.CreateQuery<Card>().Where(_report.CardFilter).List();
					// ToDictionary throws if two cards share an ID; its keys become the history
					// filter below.
					var cardssByID = cards.ToDictionary(c => c.ID);

					ReportProgressStep(2, 5, TS.Translate("Building Card Assignment History Filter"));
					var assignments =
						session.CreateQuery<CardAssignmentHistory>()
							.Where(Filter.AnyOf("CardID", cardssByID.Keys))
							.List();

					var results = new List<CardHistoryResult>();

					ReportProgressStep(3, 5, TS.Translate("Building User Filter"));

					// Distinct keeps each user ID once in the filter, since many history rows can
					// name the same user.
					var usersByID = session.CreateQuery<User>().Where(Filter.AnyOf("ID", assignments.Select(ca => ca.User_ID).Distinct())).List().ToDictionary(ca => ca.ID);

					ReportProgressStep(4, 5, TS.Translate("Building Audit Entry Filter"));
					var auditEntries = session.CreateQuery<AuditEntry>().Where(Filter.AnyOf("ID", assignments.Select(ca => ca.AuditID).Distinct())).List().ToDictionary(ca => ca.ID);

					ReportProgressStep(5, 5, TS.Translate("Totaling History"));
					
					foreach (var history in assignments)
					{
						// A limit of zero or less means no limit; with a limit of 100, the loop
						// stops before adding the 101st result.
						if (_report.MaxResultRows > 0 && results.Count >= _report.MaxResultRows)
						{
							Log.Write(LogLevel.WRN, "{0} Report exceeds report limit, stopping search", _report);
							break;
						}
						Card card;
						// A history row with no matching card, audit entry or user still yields a
						// result, with that member left null.
						if (!cardssByID.TryGetValue(history.CardID, out card))
						{
							card = null;
						}

						AuditEntry audit;
						if (!auditEntries.TryGetValue(history.AuditID, out audit))
						{
							audit = null;
						}

						User user;
						if (!usersByID.TryGetValue(history.User_ID, out user))
						{
							user = null;
						}
						var result = new CardHistoryResult
						{
							Card = card,
							AuditEntry = audit,
							User = user,
							CardAssignment = history
						};

						results.Add(result);
					}

					// The batch size is clamped against the result count before processing.
					ProcessResultsInBatches(results, ClampBatchSize(_report.ResultBatchSize, results.Count));
				}
			}
		}
	}
}
