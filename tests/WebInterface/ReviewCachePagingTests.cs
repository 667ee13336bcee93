using System;
using System.Collections;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The web interface's review list pages over the matching review IDs as first read (024's
    /// ReviewCache): page 1 is the newest end of that list, and each record's index is its place in it.
    /// </summary>
    public class ReviewCachePagingTests
    {
        /// <summary>
        /// The review table as the cache queries it: the IDs come in the order the reviews were stored,
        /// rows asked for by ID come back in the database's own order (here the other way round).
        /// </summary>
        private sealed class ReviewTable : IQuery
        {
            private readonly Review[] reviews;
            private FilterExpression where;

            public ReviewTable(int count)
            {
                reviews = Enumerable.Range(0, count).Select(i => new Review { ID = Guid.NewGuid(), Text = "event " + i }).ToArray();
            }

            public Guid IdAt(int index) => reviews[index].ID;

            public ISession Session => Answering<ISession>.Create(call => call.MethodName == nameof(ISession.CreateQuery) ? this : null);

            public IQuery Where(FilterExpression expressionTree) { where = expressionTree; return this; }
            public IList Project(params string[] toSelect) => reviews.Select(r => r.ID).ToList();
            public IList List()
            {
                var ids = ((PropertyExpression)where).Args.Cast<object>().ToList();
                return reviews.Where(r => ids.Contains(r.ID)).Reverse().ToList();
            }

            public IQuery OrderBy(string propertyName, SortOrder sortOrder) => throw new NotSupportedException();
            public IQuery OrderBy(SortExpression sortExpression) => throw new NotSupportedException();
            public IQuery Join(string propertyName, FilterExpression onCriteria, string alias) => throw new NotSupportedException();
            public IQuery Top(int numRecords) => throw new NotSupportedException();
            public QParams QParams => throw new NotSupportedException();
            public Type Type => typeof(Review);
            public int Timeout { get; set; }
            public int Count() => throw new NotSupportedException();
            public object FirstResult() => throw new NotSupportedException();
            public IList GroupBy(params QueryColumn[] groupColumns) => throw new NotSupportedException();
        }

        private sealed class Answering<T> : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> answer;

            private Answering(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { this.answer = answer; }

            public static T Create(Func<IMethodCallMessage, object> answer) => (T)new Answering<T>(answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }
        }

        private static ReviewDataResult Fetch(ReviewTable table, int page, int start, int length, int pageSize = 100)
        {
            var filter = new ReviewFilter { DateFrom = new DateTime(2026, 1, 1), DateTo = new DateTime(2026, 12, 31) };
            return new ReviewCache().GetReviewData(table.Session, filter, new ReviewFetchParms { Page = page, Start = start, Length = length, PageSize = pageSize });
        }

        [Fact]
        public void EachRecordIsTheReviewAtItsIndex()
        {
            var table = new ReviewTable(30);

            var result = Fetch(table, page: 1, start: 0, length: 10);

            Assert.Equal(Enumerable.Range(20, 10).Reverse(), result.ReviewRecords.Select(r => r.Index));
            Assert.All(result.ReviewRecords, r => Assert.Equal(table.IdAt(r.Index).ToString(), r.Id));
        }

        [Fact]
        public void OneRecordPastFullPagesIsOnAPageOfItsOwn()
        {
            var table = new ReviewTable(201);

            var result = Fetch(table, page: 3, start: 0, length: 100);

            Assert.Equal(201, result.RecordsTotal);
            var record = Assert.Single(result.ReviewRecords);
            Assert.Equal(0, record.Index);
            Assert.Equal(table.IdAt(0).ToString(), record.Id);
        }

        [Fact]
        public void WindowRunningPastTheLastPageGivesOnlyTheRecordsInIt()
        {
            var table = new ReviewTable(250);

            // The last page holds the 50 oldest reviews; rows 45 to 54 of it are its last five.
            var result = Fetch(table, page: 3, start: 45, length: 10);

            Assert.Equal(new[] { 4, 3, 2, 1, 0 }, result.ReviewRecords.Select(r => r.Index));
        }
    }
}
