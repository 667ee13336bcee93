/*
 * Builds contact-trace report rows from access review records in a chosen time window.
 * ExecuteReport opens an uncached session and an operator session, each in its own report
 * transaction. It gets the matching review IDs through the first session and loads the reviews, in
 * time order, through the second. Two passes over those reviews feed an AccessContactFinder and a
 * ContactTracer, which yield door-contact, stay-overlap and optional subject-stay results.
 * LoadUser and LoadEntity record each ID they resolve in shared sets, which drive one bulk reload
 * of users and entities before the row cap and batched output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace App.Reporting
{
	public sealed class ContactTraceReportGenerator : ReportRunnerBase
	{
		/// <summary>
		/// Supplies the filter options, time range, subject, row cap and batch size; ReviewPeriod
		/// is written back onto it during execution.
		/// </summary>
		internal ContactTraceReport report;

		private User subjectUser;

		/// <summary>
		/// Filled by LoadUser with each user ID that resolved; ExecuteReport reloads these in one
		/// query to swap operator-session users into the results.
		/// </summary>
		private HashSet<long> userIds = new HashSet<long>();

		/// <summary>
		/// Filled by LoadEntity with each entity ID that resolved; reloaded in one query like
		/// userIds.
		/// </summary>
		private HashSet<long> entityIds = new HashSet<long>();

		protected override ReportTypes ReportType
		{
			get
			{
				return ReportTypes.ContactTrace;
			}
		}

		private User SubjectUser
		{
			get
			{
				return subjectUser;
			}
			set
			{
				subjectUser = value;
			}
		}

		public ContactTraceReportGenerator(ContactTraceReport contactTraceReport)
		{
			report = contactTraceReport;
		}

		/// <summary>
		/// Progress runs through steps 0, 2, 3, 4, 5 and 6 out of 6, with extra messages inside the
		/// longer loops.
		/// </summary>
		internal override void ExecuteReport()
		{
			List<ContactTraceReportResult> results = new List<ContactTraceReportResult>();
			using (ISession session = CreateUncachedSession())
			{
				using (ISession operatorSession = CreateOperatorSession())
				{
					using (BeginReportTransaction(operatorSession, report.DatabaseTransactionLevel))
					{
						using (BeginReportTransaction(session, report.DatabaseTransactionLevel))
						{
							// Without a subject, SubjectUser stays null, so the subject branch of
							// the first pass never runs and the second pass sends every other
							// review to the finder.
							if (report.Subject != null)
							{
								SubjectUser = operatorSession.GetObject<User>(report.Subject.ID);
							}
							// Both bounds are converted to UTC before they go into the Between
							// filter.
							DateTime from = report.StartTime.UtcDateTime;
							DateTime to = report.EndTime.UtcDateTime;
							// The transitions chosen here limit which review kinds are queried; if
							// neither option is set, the list stays empty and AnyOf gets no
							// values.
							List<ReviewBase.Transitions> transitions = new List<ReviewBase.Transitions>();
							if (report.IncludeSameDoor)
							{
								transitions.AddRange(ReviewBase.GrantedTransitions);
							}
							if (report.IncludeSameRoom)
							{
								transitions.Add(ReviewBase.Transitions.UserEnteredArea);
								transitions.Add(ReviewBase.Transitions.CardGrantAccess);
							}
							// ReviewPeriod is stored on the report and ANDed with the transition
							// filter; SetReportParameters later reads the date range back out of
							// the combined filter.
							report.ReviewPeriod = (FilterExpression)Filter.Between(StringPool.ReadString(29454), (object)from, (object)to);
							FilterExpression filterExpression = Filter.And(report.ReviewPeriod, Filter.AnyOf(StringPool.ReadString(35882), (IEnumerable)transitions));
							ReportProgressStep(0, 6, TS.Translate(StringPool.ReadString(35903)));
							// Only IDs are projected in the uncached session; the full reviews are
							// then loaded through the operator session and sorted by generation
							// time, so both passes see them in time order.
							List<Guid> reviewIds = ((IEnumerable)session.CreateQuery<Review>().Where(filterExpression).Project(StringPool.ReadString(1952))).Cast<Guid>().ToList();
							IQueryable<Review> source = from r in operatorSession.CreateLinqQuery<Review>()
								where reviewIds.Contains(r.ID)
								select r;
							List<Review> reviews = (from r in source
								orderby r.UTCTimeGenerated
								select r).ToList();
							SetReportParameters(filterExpression);
							AccessContactFinder accessFinder = new AccessContactFinder(SubjectUser, this);
							ContactTracer contactTracer = new ContactTracer(SubjectUser, this);
							ReportProgressStep(2, 6, TS.Translate(StringPool.ReadString(35937)));
							// remaining counts down so a message goes out every 1000 reviews; for
							// 2500 reviews it fires at 2000, 1000 and 0.
							int remaining = reviews.Count;
							foreach (Review review in reviews)
							{
								if (--remaining % 1000 == 0)
								{
									ReportProgressStep(2, 6, TS.TranslateFS(StringPool.ReadString(35994), new object[1] { remaining }));
								}
								ReviewBase.Transitions transition = review.Transition;
								// A grant closes open stays in the area given by Entity_1_ID only
								// when EmptyAreaOnArm is set and that ID is nonzero; an area entry
								// is recorded as an access; any other review by the subject is
								// kept as subject access.
								if (transition == ReviewBase.Transitions.CardGrantAccess)
								{
									if (report.EmptyAreaOnArm && review.Entity_1_ID != 0L)
									{
										contactTracer.CloseUserStays(review.Entity_1_ID, review.GeneratedDateTimeOffset);
									}
								}
								else if (transition == ReviewBase.Transitions.UserEnteredArea)
								{
									contactTracer.RecordAccess(review);
								}
								else if (SubjectUser != null && ReviewCategory.Access_UserID(review) == ((Entity)SubjectUser).ID)
								{
									accessFinder.AddAccess(review);
								}
							}
							// Stays still open after the last review are closed before overlaps
							// are looked up.
							contactTracer.CloseAllStays();
							ReportProgressStep(3, 6, TS.Translate(StringPool.ReadString(36083)));
							remaining = reviews.Count;
							foreach (Review review in reviews)
							{
								if (--remaining % 1000 == 0)
								{
									ReportProgressStep(3, 6, TS.TranslateFS(StringPool.ReadString(36138), new object[1] { remaining }));
								}
								// Repeats the first pass's tests in reverse, so only reviews that
								// were neither stay events nor subject access reach the finder,
								// which may return several rows or none.
								if (review.Transition != ReviewBase.Transitions.UserEnteredArea && review.Transition != ReviewBase.Transitions.CardGrantAccess && (SubjectUser == null || ReviewCategory.Access_UserID(review) != ((Entity)SubjectUser).ID))
								{
									List<ContactTraceReportResult> collection = accessFinder.GetContactTraceResults(review);
									results.AddRange(collection);
								}
							}
							ReportProgressStep(4, 6, TS.Translate(StringPool.ReadString(36225)));
							// Each non-subject stay gives at most one StayOverlap row, holding the
							// overlap start, its duration and the stay's area.
							foreach (ContactTracer.AreaStay stay in contactTracer.NonSubjectStays)
							{
								if (contactTracer.TryFindContact(stay, out ContactTracer.StayOverlap overlap))
								{
									ContactTraceReportResult contactTraceReportResult = new ContactTraceReportResult(ContactTraceReportResult.ContactTraceKind.StayOverlap, SubjectUser, stay.User, overlap.Start);
									contactTraceReportResult.ContactDuration = overlap.Duration;
									contactTraceReportResult.ContactEntity = stay.Where;
									results.Add(contactTraceReportResult);
								}
							}
							ReportProgressStep(5, 6, TS.Translate(StringPool.ReadString(36258)));
							if (report.IncludeAllSubjectStays)
							{
								// Every subject stay in every area becomes a StayOnArea row with
								// no contacted user.
								foreach (ContactTracer.AreaStay stay in contactTracer.SubjectStaysByArea.SelectMany((KeyValuePair<long, List<ContactTracer.AreaStay>> pair) => pair.Value))
								{
									ContactTraceReportResult contactTraceReportResult2 = new ContactTraceReportResult(ContactTraceReportResult.ContactTraceKind.StayOnArea, SubjectUser, (User)null, stay.StartTime);
									contactTraceReportResult2.ContactDuration = stay.stayDuration;
									contactTraceReportResult2.ContactEntity = stay.Where;
									results.Add(contactTraceReportResult2);
								}
							}
							ReportProgressStep(6, 6, TS.Translate(StringPool.ReadString(36305)));
							// A result whose user or entity ID is not in these lookups keeps its
							// original object.
							Dictionary<long, User> users = (from c in operatorSession.CreateLinqQuery<User>()
								where userIds.ToList().Contains(((Entity)c).ID)
								select c).ToList().ToDictionary((User u) => ((Entity)u).ID);
							Dictionary<long, Entity> entities = (from c in operatorSession.CreateLinqQuery<Entity>()
								where entityIds.ToList().Contains(c.ID)
								select c).ToList().ToDictionary((Entity e) => e.ID);
							remaining = results.Count;
							foreach (ContactTraceReportResult result in results)
							{
								if (--remaining % 1000 == 0)
								{
									ReportProgressStep(6, 6, TS.TranslateFS(StringPool.ReadString(36350), new object[1] { remaining }));
								}
								if (result.ContactedUser != null)
								{
									if (users.TryGetValue(((Entity)result.ContactedUser).ID, out var user))
									{
										result.ContactedUser = user;
									}
								}
								if (result.ContactEntity != null && entities.TryGetValue(result.ContactEntity.ID, out var entity))
								{
									result.ContactEntity = entity;
								}
							}
							// The cap applies only when MaxResultRows is positive; reaching it
							// exactly also logs the warning, and Take keeps the earliest-added
							// rows.
							if (report.MaxResultRows > 0 && results.Count >= report.MaxResultRows)
							{
								Log.Write(LogLevel.WARNING, StringPool.ReadString(34733), report);
								results = results.Take(report.MaxResultRows).ToList();
							}
							// The batch size is clamped against the final row count.
							ProcessResultsInBatches(results, ClampBatchSize(report.ResultBatchSize, results.Count));
						}
					}
				}
			}
		}

		/// <summary>
		/// A date-range visitor over two fields pulls start and end back out of the filter; these
		/// and the subject, which may be null, become global report parameters.
		/// </summary>
		private void SetReportParameters(FilterExpression filter)
		{
			Singletons.DateRangeExtractor visitor = new Singletons.DateRangeExtractor(new string[2]
			{
				StringPool.ReadString(35845),
				StringPool.ReadString(29454)
			});
			_ = filter.Accept(visitor);
			AddGlobalParameter(ReportDefinition.rp_StartDate, visitor.StartTime.DateTime);
			AddGlobalParameter(ReportDefinition.rp_EndDate, visitor.EndTime.DateTime);
			AddGlobalParameter(ReportDefinition.rp_Subject, SubjectUser);
		}

		/// <summary>
		/// Returns null for ID 0, for an ID that does not resolve to a User, or when creation
		/// throws; only successful loads are added to userIds.
		/// </summary>
		internal User LoadUser(long userId)
		{
			if (userId == 0L)
			{
				return null;
			}
			try
			{
				User result = EntityManager.CreateInstance(userId) as User;
				if (result != null)
				{
					userIds.Add(userId);
				}
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null for ID 0, for a null result or when creation throws; only successful loads
		/// are added to entityIds.
		/// </summary>
		internal Entity LoadEntity(long entityId)
		{
			if (entityId == 0L)
			{
				return null;
			}
			try
			{
				Entity result = EntityManager.CreateInstance(entityId);
				if (result != null)
				{
					entityIds.Add(entityId);
				}
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
