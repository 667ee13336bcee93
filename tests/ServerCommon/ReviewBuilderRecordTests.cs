using System;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    public class ReviewBuilderRecordTests
    {
        [Fact]
        public void Build_KeepsTransitionLevelTextAndEntitySlots()
        {
            var time = new DateTimeOffset(2026, 3, 4, 5, 6, 7, TimeSpan.Zero);
            var builder = new ReviewBuilder
            {
                TimeGenerated = time,
                Transition = ReviewBase.Transitions.ServerStarted,
                Level = ReviewBase.Levels.Installer,
                Description = "Server started",
            };
            builder.WithActorId(5).WithEntityId(9);

            Review review = builder.Build();

            Assert.Equal(ReviewBase.Transitions.ServerStarted, review.Transition);
            Assert.Equal(ReviewBase.Levels.Installer, review.Level);
            Assert.Equal("Server started", review.Text);
            Assert.Equal(5L, review.Entity_1_ID);
            Assert.Equal(9L, review.Entity_2_ID);
        }

        [Fact]
        public void TransitionLog_NoteWithBraces_IsKeptAsWrittenInTheGroupDescription()
        {
            var log = new TransitionLog();
            log.AddEntry(ReviewBase.Transitions.ServerStarted, "user {7}");
            log.AddEntry(ReviewBase.Transitions.ServerStarted, "plain");

            ReviewBuilder grouped = Assert.Single(log.GroupByTransition(() => new ReviewBuilder()));

            Assert.Equal(ReviewBase.Transitions.ServerStarted, grouped.Transition);
            Assert.Equal("ServerStarted, user {7},plain (2)", grouped.Description);
        }

        [Fact]
        public void ARecordOfAControllerWithoutASiteHasSiteZero()
        {
            var review = new Review(DateTimeOffset.Now, null, ReviewBase.Transitions.ServerStarted, ReviewBase.Levels.Installer, "Started", new Controller(7) { Name = "Gate" });

            Assert.Equal(0, review.ControllerSiteID);
            Assert.Equal("Gate", review.ControllerName);
        }
    }
}
