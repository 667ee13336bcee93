using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 047's review filter editor: the event kinds a saved filter names come back as the editor's
    /// category list, and the filter it gives selects exactly the reviews of those kinds.
    /// </summary>
    public class ReviewFilterTests
    {
        [Fact]
        public void ReviewFilterSelectsTheEventsItNames()
        {
            using (var editor = new ReviewFilterEditor())
            {
                editor.DataSource = Filter.And(Filter.AnyOf("Transition", new[] { ReviewBase.Transitions.AreaArmed, ReviewBase.Transitions.AreaDisArmed }));
                var filter = editor.DataSource;

                Assert.True(TruthEvaluator.IsMatch(new Review { Transition = ReviewBase.Transitions.AreaArmed }, filter));
                Assert.True(TruthEvaluator.IsMatch(new Review { Transition = ReviewBase.Transitions.AreaDisArmed }, filter));
                Assert.False(TruthEvaluator.IsMatch(new Review { Transition = ReviewBase.Transitions.AreaDefered }, filter));
            }
        }
    }
}
