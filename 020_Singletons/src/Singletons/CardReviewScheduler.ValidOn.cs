/*
 * Builds a filter for credentials that have a real start or expiry date and whose current state
 * conflicts with where the given time falls relative to those dates. A null date and
 * DateTimeOffset.MinValue are both treated as unset.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
	public partial class CardReviewScheduler : IDisposable
	{
		/// <summary>
		/// Returns an expression tree rather than a delegate, so a LINQ query provider can
		/// translate it.
		/// </summary>
		private Expression<Func<CredentialBase, bool>> BuildValidOnPredicate(DateTimeOffset now)
		{
			// Start is inclusive and expiry exclusive. Example: now 10:00, start 12:00, state
			// Active matches the second branch. Now 12:00 inside the window matches only if the
			// state is in ExpiryCredentialStates.
			return credential =>
				((credential.StartDateTime != null && credential.StartDateTime != DateTimeOffset.MinValue)
					|| (credential.ExpiryDateTime != null && credential.ExpiryDateTime != DateTimeOffset.MinValue))
				&& (((credential.StartDateTime == null || credential.StartDateTime == DateTimeOffset.MinValue || now >= credential.StartDateTime)
						&& (credential.ExpiryDateTime == null || credential.ExpiryDateTime == DateTimeOffset.MinValue || now < credential.ExpiryDateTime)
						&& CredentialBase.ExpiryCredentialStates.Contains(credential.State))
					|| (credential.StartDateTime != null && credential.StartDateTime != DateTimeOffset.MinValue
						&& now < credential.StartDateTime
						&& (CredentialBase.ActiveCredentialStates.Contains(credential.State) || CredentialBase.ExpiredCredentialStates.Contains(credential.State)))
					|| (credential.ExpiryDateTime != null && credential.ExpiryDateTime != DateTimeOffset.MinValue
						&& now >= credential.ExpiryDateTime
						&& (CredentialBase.ActiveCredentialStates.Contains(credential.State) || CredentialBase.NotStartedCredentialStates.Contains(credential.State))));
		}
	}
}
