using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM.Criteria;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A review filter as the review screens build it from a search ("a;b" any of the terms, "-c"
    /// none of it), stored on a review alert source, selects the events it names.
    /// </summary>
    public class ReviewFilterTests
    {
        static Review Event(string source, string text) => new Review { SourceName = source, Text = text };

        [Fact]
        public void StoredReviewFilterSelectsTheEventsItNames()
        {
            var source = new CustomReviewFilterAlertSource
            {
                FilterExpression = IXLAVO.ORM.Util.Filters.CreateTextFilter(nameof(Review.Text), "forced;held open;-test"),
            };
            var filter = source.FilterExpression;

            Assert.True(TruthEvaluator.IsMatch(Event("Front Door", "Door forced"), filter));
            Assert.True(TruthEvaluator.IsMatch(Event("Back Door", "Door held open"), filter));
            Assert.False(TruthEvaluator.IsMatch(Event("Front Door", "Door forced (test)"), filter));
            Assert.False(TruthEvaluator.IsMatch(Event("Front Door", "Door unlocked"), filter));
        }
    }
}
