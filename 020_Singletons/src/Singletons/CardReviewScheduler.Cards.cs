/*
 * Part of CardReviewScheduler that works on card records through the IXLAVO ORM. One public static
 * method builds a nested filter over a start property, an end property and a caller-named boolean
 * property, all compared against one supplied moment; it only builds the expression and runs no
 * query. The private method opens a session and selects every card whose State is one of the
 * active credential states. It marks each of those cards Invalid, saves it, and submits a review
 * for it through the context's current provider. Neither part calls the other.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        /// <summary>
        /// Returns an OrElse of three alternatives. The first needs the start property later than
        /// DateTimeOffset.MinValue and then one of four start/flag cases. The second needs the end
        /// later than MinValue and the start either passing its single-argument test or equal to
        /// MinValue. It then pairs an end after now with the flag true, or an end at or before now
        /// with the flag false. The third needs both single-argument tests to pass and the flag to
        /// be true. Every comparison uses the same now.
        /// </summary>
        public static FilterExpression BuildCredentialFilter(DateTimeOffset now, string activeFlagProperty)
        {
            // Both property names come from resource lookups, and every branch below refers to
            // them, so changing either one changes the whole filter.
            string startProperty = ResourceStrings.FromMilliseconds(18653);
            string endProperty = ResourceStrings.FromMilliseconds(18680);

            // Inside the first alternative there are four cases. Start at or before now, flag
            // true, and end after now, after start, or passing its test. Start at or before now,
            // end set and at or before now, flag false, and end not after start. Start after now,
            // flag false, and end at or before now, not after start, or passing its test. Start
            // after now, flag true, and end after both start and now. Example, with now at 10:00:
            // start 09:00, end 11:00 and flag true match the first case; with the flag false, none
            // of the four match.
            return
                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                    new FilterExpression[]
                    {
                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                            new FilterExpression[]
                            {
                                new PropertyExpression(startProperty, DateTimeOffset.MinValue, PropertyExpression.ComparisonType.GreaterThan),
                                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                                    new FilterExpression[]
                                    {
                                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                                            new FilterExpression[]
                                            {
                                                new PropertyExpression(startProperty, now, PropertyExpression.ComparisonType.LessThanOrEqual),
                                                new PropertyExpression(activeFlagProperty, true),
                                                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                                                    new FilterExpression[]
                                                    {
                                                        new PropertyExpression(endProperty, now, PropertyExpression.ComparisonType.GreaterThan),
                                                        new PropertyComparisonExpression(endProperty, startProperty,
                                                            PropertyComparisonExpression.ComparisonType.GreaterThan),
                                                        new PropertyExpression(endProperty)
                                                    })
                                            }),
                                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                                            new FilterExpression[]
                                            {
                                                new PropertyExpression(startProperty, now, PropertyExpression.ComparisonType.LessThanOrEqual),
                                                new PropertyExpression(endProperty, DateTimeOffset.MinValue, PropertyExpression.ComparisonType.GreaterThan),
                                                new PropertyExpression(endProperty, now, PropertyExpression.ComparisonType.LessThanOrEqual),
                                                new PropertyExpression(activeFlagProperty, false),
                                                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                                                    new FilterExpression[]
                                                    {
                                                        new PropertyComparisonExpression(endProperty, startProperty,
                                                            PropertyComparisonExpression.ComparisonType.LessThan),
                                                        new PropertyComparisonExpression(endProperty, startProperty,
                                                            PropertyComparisonExpression.ComparisonType.Equal)
                                                    })
                                            }),
                                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                                            new FilterExpression[]
                                            {
                                                new PropertyExpression(startProperty, now, PropertyExpression.ComparisonType.GreaterThan),
                                                new PropertyExpression(activeFlagProperty, false),
                                                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                                                    new FilterExpression[]
                                                    {
                                                        new PropertyExpression(endProperty, now, PropertyExpression.ComparisonType.LessThanOrEqual),
                                                        new PropertyComparisonExpression(endProperty, startProperty,
                                                            PropertyComparisonExpression.ComparisonType.LessThan),
                                                        new PropertyComparisonExpression(endProperty, startProperty,
                                                            PropertyComparisonExpression.ComparisonType.Equal),
                                                        new PropertyExpression(endProperty)
                                                    })
                                            }),
                                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                                            new FilterExpression[]
                                            {
                                                new PropertyExpression(startProperty, now, PropertyExpression.ComparisonType.GreaterThan),
                                                new PropertyExpression(activeFlagProperty, true),
                                                new PropertyComparisonExpression(endProperty, startProperty,
                                                    PropertyComparisonExpression.ComparisonType.GreaterThan),
                                                new PropertyExpression(endProperty, now, PropertyExpression.ComparisonType.GreaterThan)
                                            })
                                    })
                            }),
                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                            new FilterExpression[]
                            {
                                new PropertyExpression(endProperty, DateTimeOffset.MinValue, PropertyExpression.ComparisonType.GreaterThan),
                                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                                    new FilterExpression[]
                                    {
                                        new PropertyExpression(startProperty),
                                        new PropertyExpression(startProperty, DateTimeOffset.MinValue)
                                    }),
                                new AggregateExpression(AggregateExpression.AggregateType.OrElse,
                                    new FilterExpression[]
                                    {
                                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                                            new FilterExpression[]
                                            {
                                                new PropertyExpression(endProperty, now, PropertyExpression.ComparisonType.GreaterThan),
                                                new PropertyExpression(activeFlagProperty, true)
                                            }),
                                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                                            new FilterExpression[]
                                            {
                                                new PropertyExpression(endProperty, now, PropertyExpression.ComparisonType.LessThanOrEqual),
                                                new PropertyExpression(activeFlagProperty, false)
                                            })
                                    })
                            }),
                        new AggregateExpression(AggregateExpression.AggregateType.AndAlso,
                            new FilterExpression[]
                            {
                                new PropertyExpression(startProperty),
                                new PropertyExpression(endProperty),
                                new PropertyExpression(activeFlagProperty, true)
                            })
                    });
        }

        /// <summary>
        /// Handles every card currently in an active credential state. Each one is set to Invalid
        /// and saved, and then a review naming the card is submitted.
        /// </summary>
        private void CreateReviewsForCards()
        {
            // The session is disposed when the block ends, including when a save or submit throws
            // partway through the cards.
            using (var session = CreateSession())
            {
                var query = session.CreateQuery<Card>();
                // The dialect quotes the column name so that the raw SQL below fits the database
                // behind this session.
                var dialect = session.ToDialect();

                // Builds raw SQL instead of a property filter. The quoted State column is matched
                // against each active state written as its integer value, joined by a separator
                // from a resource lookup, so the column must hold the enum's numeric values. With
                // no active states, the parentheses would be empty.
                var credContsFilter = new SqlExpression(dialect.QuoteName(nameof(Card.State)) + " IN (" +
                            string.Join(ResourceStrings.FromMilliseconds(10939), CredentialBase.ActiveCredentialStates.Select(state => (int)state)) + ")");

                // ToList reads every matching card before the loop starts changing and saving
                // them.
                foreach (var card in query.SetFilter(credContsFilter).ToList())
                {
                    // The state is changed and saved before the review is built, so a review is
                    // submitted only after that card's save call has returned.
                    card.State = CredentialState.Invalid;
                    session.Save(card);

                    // The review carries the current time, the configured workgroup name, a fixed
                    // transition and the Normal level. Its message is a resource format filled
                    // with the card's Name and Conditions, and its last argument is null.
                    var review = new Review(DateTimeOffset.Now,
                        context.Settings.WorkgroupName,
                        Review.Transitions.SUBJECT_STATE_CHOICE_WORKGROUP_APPROVER_NOTIFICATION,
                        Review.Levels.Normal, string.Format(ResourceStrings.FromMilliseconds(18709), card.Name, card.Conditions), null);

                    // Called once per card inside the loop, so N matching cards produce N
                    // submitted reviews.
                    context.CurrentProvider.SubmitReview(review);
                }
            }
        }
    }
}
