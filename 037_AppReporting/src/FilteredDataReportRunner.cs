/*
 * Runs a filtered-data report. It opens a session suited to the target type and starts a
 * transaction at the configured isolation level. It then queries the target type for objects
 * matching the filter expression, caps the rows at the configured maximum, and hands them to the
 * base class to emit in batches. Before querying, it scans the filter for date bounds and adds
 * them as start and end global parameters, which travel with the completion event.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Reporting
{
	public sealed class FilteredDataReportRunner : ReportRunnerBase
	{
		private FilteredDataReport report;

		public FilteredDataReportRunner(FilteredDataReport report)
		{
			this.report = report;
		}

		protected override ReportTypes ReportType
		{
			get
			{
				return ReportTypes.FilteredData;
			}
		}

		/// <summary>
		/// Review targets read through the review source with cached answers off; every other type
		/// uses a session bound to OperatorToRunAs.
		/// </summary>
		private IXLAVO.ORM.ISession CreateSession()
		{
			if (typeof(Review).IsAssignableFrom(report.TargetType))
			{
				return CreateUncachedSession();
			}
			return CreateOperatorSession();
		}

		internal override void ExecuteReport()
		{
			using (IXLAVO.ORM.ISession session = CreateSession())
			{
				// A level outside the three mapped ones yields a null transaction, which the using
				// statement accepts and never disposes.
				using (BeginReportTransaction(session, ((ReportConfiguration)report).DatabaseTransactionLevel))
				{
					progressTranslator.SetProgressScope("Downloading results", 10, 25);
					AddDateRangeParameters();
					ReportProgressStep(100, 100, "Loaded Results");
					System.Collections.IList list = session.CreateQuery(report.TargetType)
						.Where(report.FilterExpression).List();
					// A limit of zero or less means no cap. A list of exactly MaxResultRows rows
					// also takes this branch and logs the warning, though Take then drops nothing.
					if (((ReportConfiguration)report).MaxResultRows > 0 && 
						list.Count >= ((ReportConfiguration)report).MaxResultRows)
					{
						Log.Write(LogLevel.Warning, "Report exceeded maximum result limit", report);
						list = Enumerable.ToList(Enumerable.Take(Enumerable.OfType<object>(list), ((ReportConfiguration)report).MaxResultRows));
					}
					progressTranslator.SetProgressScope("Writing results", 25, 100);
					// ClampBatchSize keeps the configured batch size within 500 to 50000 before
					// the rows are split.
					ProcessResultsInBatches(list, ClampBatchSize(((ReportConfiguration)report).ResultBatchSize, list.Count));
				}
			}
		}

		private void AddDateRangeParameters()
		{
			Singletons.DateRangeExtractor visitor = new Singletons.DateRangeExtractor();
			// The first matching branch wins, so a target deriving from more than one listed base
			// gets the earlier branch's property names.
			if (typeof(ReviewBase).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("ReviewDate", "ReviewText");
			}
			else if (typeof(AbstractIntegritiObject).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("Name", "Notes");
			}
			else if (typeof(AuditEntry).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("TimestampUTC", "EntryHTML");
			}
			else if (typeof(AuditRecord).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("NotesHTML");
			}
			else if (typeof(IXLAVO.Integriti.DbObjects.Alert.Alert).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("DetailHTML", "ExportHTML");
			}
			else if (typeof(IXLAVO.Integriti.DbObjects.Alert.AlertDetail).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("DetailHTML");
			}
			else if (typeof(CommunicationMessage).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("SenderName", "Name", "TextContent", "EncryptedTextContent");
			}
			else if (typeof(ChallengeResponse).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("Question", "Answer");
			}
			else if (typeof(CredentialBase).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("Material", "PNCount");
			}
			else if (typeof(EvidenceItem).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("Notes");
			}
			else if (typeof(LANModuleBase).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("IPAddressString");
			}
			else if (typeof(Operator).IsAssignableFrom(report.TargetType))
			{
				visitor.ApplyPropertyFilter("EmailAddress");
			}
			else
			{
				// A target matching none of the listed types returns here, so the report carries
				// no start or end date parameters.
				if (!typeof(SystemWarning).IsAssignableFrom(report.TargetType))
				{
					
					return;
				}
				visitor.ApplyPropertyFilter("Name");
			}
			// The visitor walks the filter tree only after its property filter is set, and the
			// bounds it collects become the start and end parameters.
			report.FilterExpression.Accept(visitor);
			AddGlobalParameter(ReportDefinition.rp_StartDate, visitor.StartTime.DateTime);
			AddGlobalParameter(ReportDefinition.rp_EndDate, visitor.EndTime.DateTime);
		}
	}
}
