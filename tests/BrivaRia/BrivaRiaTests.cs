using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using BrivaRia.GeneralTools;
using IXLAVO.Util.Cloud;
using Xunit;

namespace Security.Tests
{
    public class BrivaRiaTests
    {
        private sealed class FixedClock : IDateTimeGetter
        {
            public DateTime GetNow() => new DateTime(2026, 1, 1, 12, 0, 0);
            public DateTime GetUtcNow() => new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);
        }

        [Fact]
        public void PasswordHashChecksWithItsClue()
        {
            var login = new LoginUtilities();
            login.HashNewPassword("s3cret!", out string clue, out string hash);

            Assert.Equal("BCrypt.Net,11", clue);
            Assert.True(login.CheckPassword("s3cret!", hash, clue));
            Assert.False(login.CheckPassword("s3cret?", hash, clue));
        }

        [Fact]
        public void LoginIsThrottledAfterTooManyFailures()
        {
            var login = new LoginUtilities(new FixedClock(), 10, 2, 3600);
            Assert.True(login.HasLoginFailedTooManyTimes("a@example.com").CanLogin);

            login.LoginFailed("a@example.com");
            login.LoginFailed("a@example.com");

            Assert.False(login.HasLoginFailedTooManyTimes("a@example.com").CanLogin);
            Assert.True(login.HasLoginFailedTooManyTimes("b@example.com").CanLogin);
        }

        [Fact]
        public void CsvBecomesATableWithQuotedCommas()
        {
            var table = DataTable_Extensions.CreateTableFromCsvString("t", "Name,City\nAnn,\"Perth, WA\"\nBo,Sydney\n", 1, 0);

            Assert.Equal(2, table.Columns.Count);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Perth, WA", table.Rows[0]["City"]);
        }

        [Fact]
        public void CsvKeepsTheRowsAfterABlankLine()
        {
            var table = DataTable_Extensions.CreateTableFromCsvString("t", "Name,City\nAnn,Perth\n\nBo,Sydney\n", 1, 0);

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Sydney", table.Rows[1]["City"]);
        }

        [Fact]
        public void CsvWritesARowMarkedDeleted()
        {
            var table = new DataTable("t");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("Ann");
            table.Rows.Add("Bo");
            table.AcceptChanges();
            table.Rows[1].Delete();

            string csv = table.SerializeDataIntoCSV();

            Assert.Contains("Ann", csv);
            Assert.Contains("Bo", csv);
        }

        [Fact]
        public void MovedMonthAndQuarterEndOnTheirLastDay()
        {
            var month = DateTimeExtensions.GetIntervalPeriod(new DateTime(2026, 4, 15), TimeInterval.Month, 1);
            Assert.Equal(new DateTime(2026, 5, 1), month.FromDateTime);
            Assert.Equal(new DateTime(2026, 5, 31, 23, 59, 59), month.ToDateTime);

            var quarter = DateTimeExtensions.GetIntervalPeriod(new DateTime(2026, 8, 15), TimeInterval.Quarter, 1);
            Assert.Equal(new DateTime(2026, 10, 1), quarter.FromDateTime);
            Assert.Equal(new DateTime(2026, 12, 31, 23, 59, 59), quarter.ToDateTime);
        }

        [Fact]
        public void QuotedValueWithTheDelimiterReadsBack()
        {
            var pairs = new DelimitedKeyValuePairs(';', "Server=db1;Password=\"a;b\"");
            Assert.Equal("a;b", pairs.GetValue("Password"));
            Assert.Equal("db1", new DelimitedKeyValuePairs(';', pairs.Serialize()).GetValue("Server"));
            Assert.Equal("a;b", new DelimitedKeyValuePairs(';', pairs.Serialize()).GetValue("Password"));

            // A quote inside a value does not open a quoted part.
            var plain = new DelimitedKeyValuePairs(';', "Password=ab\"c;Server=db1");
            Assert.Equal("ab\"c", plain.GetValue("Password"));
            Assert.Equal("db1", plain.GetValue("Server"));
        }

        [Fact]
        public void StarBeforeTheExtensionMatchesAnyName()
        {
            string regex = FileNameTools.FileSearchPatternToRegEx("report*.txt");
            Assert.Matches(regex, "report2026.txt");
            Assert.DoesNotMatch(regex, "report.csv");

            string optional = FileNameTools.FileSearchPatternToRegEx("log.*.txt");
            Assert.Matches(optional, "log.txt");
            Assert.Matches(optional, "log.1.txt");
        }

        [Fact]
        public void QueuePointerWalksBackOverARecycledNode()
        {
            var queue = new FixedSizeQueue<int>(3);
            queue.Enqueue(1);
            queue.Enqueue(2);
            queue.Enqueue(3);
            Assert.Equal(1, queue.Dequeue());
            queue.Enqueue(4);

            Assert.Equal(4, queue.MoveToLastItem());
            Assert.Equal(3, queue.MoveToPreviousItem());
            Assert.Equal(2, queue.MoveToPreviousItem());
        }

        [Fact]
        public void QueueOfOneMovesToItsItem()
        {
            var queue = new FixedSizeQueue<string>(1);
            queue.Enqueue("a");
            Assert.Equal("a", queue.MoveToLastItem());
            Assert.Equal("a", queue.MoveToFirstItem());
            Assert.Equal("a", queue.MoveToNextItem());

            var empty = new FixedSizeQueue<string>(3);
            Assert.Null(empty.MoveToLastItem());
            Assert.Null(empty.MoveToFirstItem());
            Assert.Null(empty.MoveToNextItem());
        }

        [Fact]
        public void ANullValueCountsAsOneValue()
        {
            var dictionary = new NonUniqueDictionary<string, string>();
            dictionary.Add("a", null);
            dictionary.Add("b", "x");
            dictionary.Add("b", "y");

            Assert.Equal(3, dictionary.ValuesCount);
            Assert.Equal(3, dictionary.GetValues().Count);
            Assert.Equal(new string[] { null }, dictionary.GetKeyValuePairs().Single(p => p.Key == "a").Value);
        }

        [Fact]
        public void PushUserCompletesTheLogin()
        {
            var session = new UserSessionData { MfaOption = MfaOptionEnums.Push, MfaVerified = true };
            session.BusinessesOfUser.Add(Guid.NewGuid(), "one");

            Assert.Equal(UserSessionData.StatusEnum.LoginProcessCompleted, session.Status);
        }
    }
}
