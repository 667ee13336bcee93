using System;
using System.Collections.Generic;
using System.Linq;
using Holders;
using IXLAVO.Integriti.DbObjects;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// What the rule actions of reviews are resolved against (ReviewArchiver.ApplyReviewFlags,
    /// SupportDataService.ReProcessReview): one data cache over the server's database, released
    /// with the source.
    /// </summary>
    public sealed class ReviewSource : IDisposable
    {
        public ReviewSource(DatabaseManager manager)
        {
            Cache = new DataCache(manager);
        }

        internal DataCache Cache { get; private set; }

        public void Dispose()
        {
            Cache?.Dispose();
            Cache = null;
        }
    }

    /// <summary>
    /// The rule action behind a controller review: the review processor (031) that decodes the
    /// record's raw data, which names the transition and, run again, the entities of the review.
    /// </summary>
    public sealed class ReviewActionHandler
    {
        private readonly ReviewProcessor processor;
        private readonly Review review;

        private ReviewActionHandler(ReviewProcessor processor, Review review)
        {
            this.processor = processor;
            this.review = review;
        }

        /// <summary>The transition the rule gives the review.</summary>
        public ReviewBase.Transitions ResolvedTransition => processor.Transitions;

        /// <summary>The handler of the review's rule, or null when its raw data names none.</summary>
        public static ReviewActionHandler Resolve(Review review, ReviewSource source)
        {
            var processor = ReviewProcessor.Create(review, source?.Cache);
            return processor == null ? null : new ReviewActionHandler(processor, review);
        }

        /// <summary>Forgets the controllers the handlers have looked up.</summary>
        public static void ResetCache()
        {
            ReviewProcessor.ResetControllerCache();
        }

        /// <summary>Writes the rule's entities into the review.</summary>
        public void Archive()
        {
            processor.Execute();
        }

        /// <summary>Drops what the handler holds of the review once it is written.</summary>
        public void Remove()
        {
            processor.Reset();
        }
    }
}
