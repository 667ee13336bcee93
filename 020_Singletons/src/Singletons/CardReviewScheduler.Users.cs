/*
 * Runs two database passes, each in its own session and each skipped when Platform is null. The
 * first loads expiring qualification records, saves each state (building one when absent), and
 * raises reservation-expired or auditing events from flags read before that save. Unless the
 * Intrusion licence feature is present, it also records a review for each record. The second flips
 * the Active flag of every user matched by a credential filter, saves it, records a review, and
 * logs failures per user.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        private void ReviewExpiringQualifications()
        {
            if (Platform == null)
                return;

            using (var db = CreateSession())
            {
                // ToList reads every matching row before the loop starts, so the saves and
                // statements in the body do not run while the query is still being enumerated.
                foreach (var group in db.CreateQuery<ExpiringUserQualificationStates>().Where(IXLAVO.ORM.Filter.Or(
                             IXLAVO.ORM.Filter.IsNull(ResourceStrings.FromMilliseconds(18159)),
                             IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.IsNull(ResourceStrings.FromMilliseconds(18216)),
                                                  IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(18243), false)),
                             IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Greater(ResourceStrings.FromMilliseconds(18258), 0),
                                                  IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(18281), false)),
                             IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Greater(ResourceStrings.FromMilliseconds(18216), 0),
                                                  IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(18243), false)),
                             IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.LessOrEqual(ResourceStrings.FromMilliseconds(18258), 0),
                                                  IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(18281), true)),
                             IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.LessOrEqual(ResourceStrings.FromMilliseconds(18216), 0),
                                                  IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(18243), true)))).ToList())
                {
                    // A record without a state gets a new one for its user and qualification,
                    // which the save below stores.
                    QualificationState qualState = group.QualificationState ??
                                                   new QualificationState(group.User, group.Qualification);

                    // Both flags are read before the save, so the event choices use the values as
                    // loaded.
                    var wasReserved = qualState.ReservationActive;
                    var wasStatePresent = qualState.WasPresentable;
                    db.Save(qualState);

                    // Raise the events if applicable
                    if (wasReserved && !wasStatePresent)
                    {
                        // Fires only when a reservation was active and the state was not
                        // presentable; a state that was presentable takes the auditing branch
                        // instead.
                        qualState.Qualification.Events.ReservationExpired.Raise(new QualificationEventArgs(qualState.User, qualState.Qualification));
                    }

                    if (wasStatePresent)
                    {
                        qualState.Qualification.Events.TaskGroupAuditing.Raise(new QualificationEventArgs(qualState.User, qualState.Qualification));
                        // Runs after the auditing event, with the user's SID as the statement's
                        // argument.
                        db.ExecuteNonQuery(ResourceStrings.FromMilliseconds(11964), group.User.SID);
                    }

                    // With the Intrusion feature licensed, state changes are saved and events
                    // raised, but no review is recorded.
                    if (!Platform.HasLicenseFeature(FeatureType.Intrusion))
                    {
                        var ra = new Review(DateTimeOffset.UtcNow, context.Server.SystemUser, ReviewBase.Transitions.QualificationStateChanged, ReviewBase.Levels.Internal,
                                            string.Format(ResourceStrings.FromMilliseconds(18296), group.User.Name), null);
                        context.CurrentProvider.SaveReviewAndInform(ra);
                    }
                }
            }
        }

        private void ReviewActiveUsers()
        {
            if (Platform == null)
                return;

            using (var db = CreateSession())
            {
                var now = DateTimeOffset.UtcNow;
                // now is taken once, so every user in this pass is matched against the same
                // instant.
                foreach (var user in db.CreateQuery<User>().Where(BuildCredentialFilter(now, ResourceStrings.FromMilliseconds(18470))).ToList())
                {
                    try
                    {
                        // The flag is inverted rather than set from a computed value, so the
                        // outcome for each user rests wholly on the filter having selected it.
                        user.Active = !user.Active;
                        db.Save(user);

                        // The message uses the already flipped value to choose between the two
                        // translated status words.
                        var r = new Review(DateTimeOffset.UtcNow, context.Server.SystemUser, ReviewBase.Transitions.UserStatesRecalculated, ReviewBase.Levels.Internal,
                                           string.Format(ResourceStrings.FromMilliseconds(18493), user.Name,
                                                         user.Active ? Localisation.Translate(ResourceStrings.FromMilliseconds(18567)) : Localisation.Translate(ResourceStrings.FromMilliseconds(18552))), null);
                        // Attaches the user's SID to the review.
                        r.SetReviewProperties(user.SID);
                        context.CurrentProvider.SaveReviewAndInform(r);
                    }
                    catch (Exception ex)
                    {
                        // Catching per user lets the remaining users be processed after one fails.
                        Log(LogLevel.ERROR, ex, ResourceStrings.FromMilliseconds(18584), user);
                    }
                }
            }
        }
    }
}
