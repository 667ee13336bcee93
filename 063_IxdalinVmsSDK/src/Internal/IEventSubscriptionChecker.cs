namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Interface for event subscription checker.
	/// </summary>
	public interface IEventSubscriptionChecker
	{
		/// <summary>
		/// Checks all subscriptions for necessarity and removes outdated ones.
		/// </summary>
		/// <returns>True, if all subscriptions are activ; false, if one or more subscriptions were removed.</returns>
		bool CheckSubscriptions();
	}
}
