/*
 * Keeps a snapshot of the review IDs that match the current filter, so a paged grid walks a fixed
 * list while new reviews keep arriving. GetReviewData takes a new filter, which raises
 * FilterChanged, or a first-page request with IncludeLatest, and then rebuilds the snapshot
 * through RefreshReviewIds. It then turns page numbers into offsets counted back from the end of
 * the snapshot and loads rows through FetchReviewPage. CheckForNewReviews compares fresh matches
 * against the snapshot and does nothing until GetReviewData has set a filter.
 */
namespace ActionCommands
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.WebInterface;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Util;
    using IXLAVO.Util;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class ReviewCache
    {
		private ReviewFilter currentFilter;
		/// <summary>
		/// Index of the last snapshot entry, set to Count - 1 on refresh, so an empty snapshot
		/// gives -1.
		/// </summary>
		private int lastIndex;
		public event EventHandler<ReviewFilter> FilterChanged;
		/// <summary>
		/// Set once a poll finds an unseen review, which stops later polls until the next refresh
		/// clears it.
		/// </summary>
		private bool newReviewsPending;
		/// <summary>
		/// Each ID is its own key, so Contains is a key lookup while insertion order is kept for
		/// paging; adding an ID already present throws.
		/// </summary>
		private SelfKeyedCollection<Guid> reviewIds = new SelfKeyedCollection<Guid>();

		public ReviewCache()
		{
		}

		/// <summary>
		/// Builds one And filter from the inclusive date range converted to UTC, an optional text
		/// match and an optional category. A category string that is not a Categories name is
		/// ignored rather than rejected.
		/// </summary>
		private void RefreshReviewIds(IXLAVO.ORM.ISession session)
		{
			var query = session.CreateQuery(typeof(Review));
			List<FilterExpression> list = new List<FilterExpression>();
			list.Add(Filter.GreaterOrEqual("LocalTimeGenerated", currentFilter.DateFrom.ToUniversalTime()));
			list.Add(Filter.LessOrEqual("LocalTimeGenerated", currentFilter.DateTo.ToUniversalTime()));
			if (!string.IsNullOrWhiteSpace(currentFilter.MessageFilter))
			{
				list.Add(Filters.CreateTextFilter("Text", currentFilter.MessageFilter));
			}
			if (!string.IsNullOrWhiteSpace(currentFilter.CategoryFilter) && Enum.TryParse<ReviewBase.Categories>(currentFilter.CategoryFilter, out var categories))
			{
				list.Add(Filter.AnyOf("Transition", TransitionMetadataOracle.GetTransitionsFromCategory(categories)));
			}
			query.Where(Filter.And(list));
			SelfKeyedCollection<Guid> ids = new SelfKeyedCollection<Guid>();
			using (IEnumerator<Guid> enumerator = query.Project("ID")
				.OfType<Guid>()
				.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Guid guid = enumerator.Current;
					ids.Add(guid);
				}
			}
			// The whole set is replaced in one assignment, so readers never see a half-built
			// snapshot.
			reviewIds = ids;
		}

		/// <summary>
		/// Filters on the generated time, from generatedTime.MinUtcTimeGenerated to five minutes
		/// past now, and also applies the current filter's range and options. It returns at the
		/// first matching ID missing from the snapshot.
		/// </summary>
		public OnReviewInsertedResult CheckForNewReviews(IXLAVO.ORM.ISession session, GeneratedTimeEventArgs generatedTime)
		{
			var onReviewInsertedResult = new OnReviewInsertedResult(false);
			// A find that is already reported is not repeated until GetReviewData refreshes.
			if (newReviewsPending)
			{
				return onReviewInsertedResult;
			}
			if (currentFilter == null)
			{
				return onReviewInsertedResult;
			}
			var list = new List<FilterExpression>(2)
			{
				Filter.Between(EmbeddedStrings.ReadInternedString(1349), generatedTime.MinUtcTimeGenerated, DateTime.UtcNow.AddMinutes(5.0)),
				Filter.Between("LocalTimeGenerated", currentFilter.DateFrom.ToUniversalTime(), currentFilter.DateTo.ToUniversalTime())
			};
			if (!string.IsNullOrWhiteSpace(currentFilter.MessageFilter))
			{
				list.Add(Filters.CreateTextFilter("Text", currentFilter.MessageFilter));
			}
			if (!string.IsNullOrWhiteSpace(currentFilter.CategoryFilter) && Enum.TryParse<ReviewBase.Categories>(currentFilter.CategoryFilter, out var categories))
			{
				list.Add(Filter.AnyOf("Transition", TransitionMetadataOracle.GetTransitionsFromCategory(categories)));
			}
			foreach (IList row in session.CreateQuery<Review>().Where(Filter.And(list))
				.OrderBy(EmbeddedStrings.ReadInternedString(1349), SortOrder.Ascending)
				.Project("ID", "LocalTimeGenerated"))
			{
				if (!reviewIds.Contains((Guid)row[0]))
				{
					newReviewsPending = true;
					onReviewInsertedResult.NewReviewAvailable = true;
					return onReviewInsertedResult;
				}
			}
			return onReviewInsertedResult;
		}

		public IList FetchReviewPage(IXLAVO.ORM.ISession session, int skip, int take)
		{
			// Paging runs over the cached ID order, not a fresh query, so the pages stay fixed
			// while new reviews arrive; the rows come back in the database's order and are put
			// back into the cached ID order.
			List<Guid> ids = reviewIds.Skip(skip).Take(take).ToList();
			Dictionary<Guid, Review> rows = session.CreateQuery(typeof(Review)).Where(Filter.AnyOf("ID", ids)).List().Cast<Review>().ToDictionary(r => r.ID);
			// IDs the query did not return are skipped, so the list can be shorter than take.
			return ids.Where(rows.ContainsKey).Select(id => rows[id]).ToList();
		}

		/// <summary>
		/// Example with 250 IDs (lastIndex 249) and PageSize 100: pageCount is 3. Page 1 with Start
		/// 0 and Length 100 gives offset 150 and take 100, which is IDs 150 to 249. Page 1
		/// therefore shows the end of the snapshot.
		/// </summary>
		public ReviewDataResult GetReviewData(IXLAVO.ORM.ISession session, ReviewFilter filter, ReviewFetchParms fetchParms)
		{
			bool refresh = false;
			if (currentFilter == null || !currentFilter.Equals(filter))
			{
				currentFilter = filter;
				refresh = true;
				this.FilterChanged?.Invoke(this, currentFilter);
			}
			// Asking for the top of the first page with IncludeLatest rebuilds the snapshot, so
			// newly arrived reviews appear there.
			if (fetchParms.Page == 1 && fetchParms.Start == 0 && fetchParms.IncludeLatest)
			{
				refresh = true;
			}
			if (refresh)
			{
				RefreshReviewIds(session);
				newReviewsPending = false;
				lastIndex = reviewIds.Count - 1;
			}
			int pageCount = 0;
			if (lastIndex == 0)
			{
				pageCount = 1;
			}
			else if (lastIndex > 0)
			{
				pageCount = (int)Math.Ceiling((double)(lastIndex + 1) / (double)fetchParms.PageSize);
			}
			// Only an empty snapshot (lastIndex -1) reaches this, and it returns an empty result.
			if (pageCount == 0)
			{
				return new ReviewDataResult();
			}
			int start = fetchParms.Start;
			int pageSize = fetchParms.PageSize;
			int length = fetchParms.Length;
			int recordsInPage = pageSize;
			int page = fetchParms.Page;
			// A page past the end is clamped to the last page, and Length is capped at the page
			// size below.
			if (fetchParms.Page > pageCount)
			{
				page = pageCount;
			}
			if (length > pageSize)
			{
				length = pageSize;
			}
			// Offset of the page's first row, counted back from the end of the snapshot.
			int offset = lastIndex - ((page - 1) * pageSize + start + length - 1);
			int take = length;
			System.Collections.IList reviews;
			// On the last page of the same example, lastPageIndex is 49 and offset is -50, so take
			// drops to 50 and offset to 0. That fetches IDs 0 to 49.
			if (page == pageCount)
			{
				int lastPageIndex = lastIndex - (page - 1) * pageSize;
				recordsInPage = lastPageIndex + 1;
				if (offset < 0)
				{
					take += offset;
					offset = 0;
				}
				if (offset + take > lastPageIndex)
				{
					take = lastPageIndex - offset + 1;
				}
			}
			reviews = FetchReviewPage(session, offset, take);
			ReviewDataResult reviewDataResult = new ReviewDataResult();
			reviewDataResult.RecordsTotal = lastIndex + 1;
			reviewDataResult.RecordsInPage = recordsInPage;
			// The rows are added in reverse so the highest snapshot index comes first, and each
			// keeps its snapshot position as Index.
			for (int i = reviews.Count - 1; i >= 0; i--)
			{
				reviewDataResult.ReviewRecords.Add(new ReviewRecord((Review)reviews[i], offset + i));
			}
			return reviewDataResult;
		}
	}
}
