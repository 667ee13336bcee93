/*
 * Exposes the three callbacks of _IInsightEventsW as .NET events, with one delegate type per
 * callback and matching parameters.
 */
#pragma warning disable 1591

namespace InsightInterfaceW
{
	public delegate void _IInsightEventsW_ReviewMessageEventHandler(InsightReviewW r);

	public delegate void _IInsightEventsW_ConnectionStateChangeEventHandler(int nState);

	public delegate void _IInsightEventsW_InsightNotifyMessageEventHandler(InsightNotifyW notify);

	/// <summary>
	/// Each event's delegate matches the signature of the same-named method in _IInsightEventsW.
	/// </summary>
	public interface _IInsightEventsW_Event
	{
		event _IInsightEventsW_ReviewMessageEventHandler ReviewMessage;

		event _IInsightEventsW_ConnectionStateChangeEventHandler ConnectionStateChange;

		event _IInsightEventsW_InsightNotifyMessageEventHandler InsightNotifyMessage;
	}
}
