/*
 * Finds cards and RF remotes that match a predicate built for the current time, passes each one to
 * SingletonHolder95.Invoke, and saves it within one session. If a save raises
 * CredentialClashException, the credential's state is set to ReviewRescindNextRun and it is saved
 * again. Each credential then gets a Review, and its transition depends on the state left after
 * saving.
 */
using System;
using System.Collections.Generic;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    using System.Linq;

    public partial class CardReviewScheduler : IDisposable
    {
        private void ReviewCredentials()
        {
            using (var session = this.CreateSession())
            {
                // One timestamp feeds both predicates, so cards and remotes are filtered against
                // the same instant.
                var expiredDateTime = DateTimeOffset.Now;
                var list0 = new List<CredentialBase>();
                // Both queries are materialised with ToList before the loop, so the saves inside
                // the loop iterate a fixed list.
                list0.AddRange(session.CreateLinqQuery<Card>().Where(this.BuildValidOnPredicate(expiredDateTime)).ToList());
                list0.AddRange(session.CreateLinqQuery<RfRemote>().Where(this.BuildValidOnPredicate(expiredDateTime)).ToList());
                foreach (var credential in list0)
                {
                    SingletonHolder95.Invoke(credential);
                    Review review;
                    try
                    {
                        session.Save(credential);
                    }
                    catch (CredentialClashException credentialClashException)
                    {
                        Log.WriteException(LogLevel.WARNING,
                            credentialClashException,
                            "SessionMarkExpiredCards MarkExpiredCards reschedule. /card={0}, /state={1}", credential.ToSuccinctString(),
                            credential.State.GetCustomString(), CredentialState.ReviewRescindNextRun.GetCustomString());
                        // This second save is outside the try, so a clash here propagates out of
                        // the loop and the session is disposed.
                        credential.State = CredentialState.ReviewRescindNextRun;
                        session.Save(credential);
                    }

                    var now = DateTimeOffset.Now;
                    Actor author = this.context.SystemUser.Actor;
                    ReviewBase.Transitions transition;
                    // The state tested is the one after Invoke and any clash fallback, so the
                    // fallback state gets AutoExpire only if ActiveCredentialStates contains it.
                    if (CredentialBase.ActiveCredentialStates.Contains(credential.State))
                        transition = ReviewBase.Transitions.AutoExpire;
                    else
                        transition = ReviewBase.Transitions.AutoDisable;
                    review = new Review(now, author, transition, ReviewBase.Levels.AdministrateIntegriti, "Credential {0} state {1} expired automatically".FormatCustom(credential.ToSuccinctString(), credential.State.GetCustomString()), null);
                    // A credential with no User gets subject id 0.
                    review.SetSubjectUserId(credential.User?.ID ?? 0);
                    this.context.CurrentProvider.UpdateDbThenBroadcastAsync(review);
                }
            }
        }
    }
}
